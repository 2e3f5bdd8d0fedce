/*
 * Parents any object touching this one to it, so the object rides along as this moves; leaving
 * unparents it.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveAlong : MonoBehaviour
{
	public virtual void OnCollisionStay(Collision col)
	{
        col.gameObject.transform.parent = base.transform;
    }

	public virtual void OnCollisionExit(Collision col)
	{
        col.gameObject.transform.parent = null;
    }
}
