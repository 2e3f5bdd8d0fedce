/*
 * Plays this object's default animation while the pointer is over it and stops it when the pointer
 * leaves.
 */
using System;
using UnityEngine;

[Serializable]
public class CheckMouseOver : MonoBehaviour
{
	public virtual void OnMouseEnter()
	{
		base.GetComponent<Animation>().Play();
	}

	public virtual void OnMouseExit()
	{
		base.GetComponent<Animation>().Stop();
	}
}
