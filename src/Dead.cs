/*
 * Unity runs this IEnumerator handler as a coroutine, so when TuxHero enters, dead is raised only
 * after one second.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Dead : MonoBehaviour
{
    public virtual IEnumerator OnTriggerEnter(Collider col)
    {
        if (col.transform.name == "TuxHero")
        {
            yield return new WaitForSeconds(1.0f);
            GlobalVars.dead = true;
        }
    }
}
