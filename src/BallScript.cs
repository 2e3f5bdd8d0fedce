/*
 * When this object hits the Lever, the lever gets a light Rigidbody so physics can move it, and
 * caveEnter is set for CaveEntrance.
 */
using System;
using UnityEngine;

[Serializable]
public class BallScript : MonoBehaviour
{
    public virtual void Start()
    {
    }
	
	public virtual void Update()
	{
	}

    public virtual void OnCollisionEnter(Collision col)
    {
        // The Rigidbody check makes this happen only once.
        if ((col.transform.name == "Lever") && !col.gameObject.GetComponent<Rigidbody>())
        {
            col.gameObject.AddComponent(typeof(Rigidbody));
            col.gameObject.GetComponent<Rigidbody>().mass = 0.01f;
            GlobalVars.caveEnter = true;
        }	
	}
}
