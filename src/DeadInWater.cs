/*
 * Works like Dead, but with a two-second delay and a splash clip. The clip is skipped if the hero
 * is already dead, for instance while a respawn is pending.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DeadInWater : MonoBehaviour
{
	public AudioClip clip;
	
	public virtual IEnumerator OnTriggerEnter(Collider col)
	{
        if (col.transform.name == "TuxHero")
        {
            if (!GlobalVars.dead)
            {
                base.GetComponent<AudioSource>().PlayOneShot(this.clip);
            }
            yield return new WaitForSeconds(2f);
            GlobalVars.dead = true;
        }
    }
}
