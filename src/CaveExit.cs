/*
 * Trigger that moves TuxHero out of the cave to the checkpoint 5 pose, but only once the cave
 * monster's sequence has reached state 3 after throwing the stone.
 */
using System;
using UnityEngine;

[Serializable]
public class CaveExit : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider col)
    {
        if ((col.transform.name == "TuxHero") && (GlobalVars.MonsterInsideCaveAction == 3))
        {
            col.transform.position = new Vector3(100f, 68f, 75f);
            Vector3 euler = new Vector3(0f, 180f, 0f);
            Quaternion q = col.transform.rotation;
            q.eulerAngles = euler;
            col.transform.rotation = q;
        }
	}
}
