/*
 * Swaps the material's main texture to glowTexture under the pointer and back to defaultTexture on
 * exit. Reading material gives this renderer its own instance, so objects sharing the material are
 * unaffected.
 */
using System;
using UnityEngine;

[Serializable]
public class CheckMouseOver2 : MonoBehaviour
{
	public Texture defaultTexture;
	public Texture glowTexture;
	
	public virtual void OnMouseEnter()
	{
		base.transform.GetComponent<Renderer>().material.mainTexture = this.glowTexture;		
	}

	public virtual void OnMouseExit()
	{
		base.transform.GetComponent<Renderer>().material.mainTexture = this.defaultTexture;
	}
}
