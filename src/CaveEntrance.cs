/*
 * Teleports TuxHero to the cave interior pose, the same as checkpoint 4 in Actions, but only after
 * BallScript has set caveEnter by hitting the lever.
 */
using System;
using UnityEngine;

[Serializable]
public class CaveEntrance : MonoBehaviour
{
	public virtual void OnCollisionEnter(Collision col)
	{
        if ((col.transform.name == "TuxHero") && GlobalVars.caveEnter)
		{
			col.transform.position = new Vector3(85f, 59f, 300f);
            Vector3 euler = new Vector3(0f, 85f, 0f);
            Quaternion q = col.transform.rotation;
            q.eulerAngles = euler;
            col.transform.rotation = q;
        }
	}
}
