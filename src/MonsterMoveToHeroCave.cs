using System;
using UnityEngine;

/// <summary>
/// Trigger in the cave: watches the hero, and starts the monster's walk once all four pages are
/// found.
/// </summary>
[Serializable]
public class MonsterMoveToHeroCave : MonoBehaviour
{
    public GameObject target;
    public Transform lookAtTarget;
    public Transform goToTarget;

    public virtual void OnTriggerStay(Collider col)
    {
        // Faces the hero only while idle (state 0), not once it is walking.
        if ((col.gameObject.name == "TuxHero") && (GlobalVars.MonsterInsideCaveAction == 0))
        {
            target.transform.LookAt(this.lookAtTarget);
            int x = 0;
            Quaternion rotation = target.transform.rotation;
            float num2 = rotation.x = x;
            Quaternion quaternion2 = target.transform.rotation = rotation;
            int z = 0;
            Quaternion q = target.transform.rotation;
            float num4 = q.z = z;
            Quaternion quaternion4 = target.transform.rotation = q;
        }
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        bool flag = true;
        // Needs idle state and all four pages; the pages are used up, so this fires once per
        // collection.
        if ((((GlobalVars.MonsterInsideCaveAction == 0) && (GlobalVars.page1Found == flag)) && (GlobalVars.page2Found == flag)) && ((GlobalVars.page3Found == flag) && (GlobalVars.page4Found == flag)))
        {
			target.GetComponent<Animation>().Play("walk");
            GlobalVars.page1Found = false;
            GlobalVars.page2Found = false;
            GlobalVars.page3Found = false;
            GlobalVars.page4Found = false;
            // State 1 makes MonsterInsideCaveActions move it forward toward goToTarget.
            GlobalVars.MonsterInsideCaveAction = 1;
            target.transform.LookAt(this.goToTarget);
        }
    }
}
