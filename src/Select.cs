/*
 * Enlarges the mesh by 1.2 while the mouse is over this object, and restores the scale recorded at
 * Start on exit.
 */
using UnityEngine;
[System.Serializable]
public class Select : MonoBehaviour { 

	private Vector3 scale;
	public GameObject mesh; 

	void Start()
		{
			scale = mesh.transform.localScale; 
		}



	void OnMouseEnter () 
	{
		mesh.transform.localScale = scale*1.2f; 
		
	}
	 
	void OnMouseExit() 
	{

      		mesh.transform.localScale = scale;
		
	}

}
