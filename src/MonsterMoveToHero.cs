/*
 * Trigger zone around a patrolling monster. While a Hero-tagged collider stays inside, target
 * idles and faces lookAtTarget, which stops MonsterActions' walk movement. On exit it walks again
 * and faces resetLookAt.
 */
using System;
using UnityEngine;

[Serializable]
public class MonsterMoveToHero : MonoBehaviour
{
	public GameObject target;
    public Transform lookAtTarget;
    public Transform resetLookAt;
    
    public virtual void OnTriggerStay(Collider col)
    { 
        if (col.gameObject.tag == "Hero")
        {
            target.GetComponent<Animation>().Play("idle");
            // OnTriggerStay runs every physics step, so the facing follows lookAtTarget as it
            // moves.
            target.transform.LookAt(this.lookAtTarget);
            Quaternion rotation = target.transform.rotation;
            rotation.x = 0f;
            target.transform.rotation = rotation;
            Quaternion q = target.transform.rotation;
            q.z = 0f;
            target.transform.rotation = q;
        }
	}

	public virtual void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "Hero")
		{
			target.GetComponent<Animation>().Play("walk");
			target.transform.LookAt(this.resetLookAt);
		}
	}
}
