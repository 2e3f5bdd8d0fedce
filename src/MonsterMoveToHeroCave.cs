/*
 * Trigger zone for the cave monster. While the state is 0, TuxHero inside makes target face
 * lookAtTarget. Any collider entering while the state is 0 and all four pages are found starts the
 * sequence: target walks toward goToTarget and the state becomes 1.
 */
using System;
using UnityEngine;

[Serializable]
public class MonsterMoveToHeroCave : MonoBehaviour
{
    public GameObject target;
    public Transform lookAtTarget;
    public Transform goToTarget;

    public virtual void OnTriggerStay(Collider col)
    {
        if ((col.gameObject.name == "TuxHero") && (GlobalVars.MonsterInsideCaveAction == 0))
        {
            target.transform.LookAt(this.lookAtTarget);
            Quaternion rotation = target.transform.rotation;
            rotation.x = 0f;
            target.transform.rotation = rotation;
            Quaternion q = target.transform.rotation;
            q.z = 0f;
            target.transform.rotation = q;
        }
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        if ((GlobalVars.MonsterInsideCaveAction == 0) && GlobalVars.page1Found && GlobalVars.page2Found && GlobalVars.page3Found && GlobalVars.page4Found)
        {
			target.GetComponent<Animation>().Play("walk");
            // Clearing the page flags also hides the page icons drawn by Actions.OnGUI.
            GlobalVars.page1Found = false;
            GlobalVars.page2Found = false;
            GlobalVars.page3Found = false;
            GlobalVars.page4Found = false;
            GlobalVars.MonsterInsideCaveAction = 1;
            target.transform.LookAt(this.goToTarget);
        }
    }
}
