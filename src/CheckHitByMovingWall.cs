/*
 * Kills the hero at once on contact with any Hero-tagged collider, playing the hit clip first.
 */
using System;
using UnityEngine;

[Serializable]
public class CheckHitByMovingWall : MonoBehaviour
{
    public AudioClip hit;

    public virtual void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag == "Hero")
        {
            base.GetComponent<AudioSource>().PlayOneShot(this.hit);
            GlobalVars.dead = true;
        }
    }
}
