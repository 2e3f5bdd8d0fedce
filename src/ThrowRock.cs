/*
 * Throws this object when it is clicked within 100 units. A Rigidbody is added if it has none,
 * then a throw sound plays and a fixed force of (-70, 400, -500) is applied.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class ThrowRock : MonoBehaviour {
	private RaycastHit hit;
	private Ray ray;
	public AudioClip throwSound;
	public Rigidbody targetToFree;
	public AudioClip breakSound;
	public AudioClip prisonBreakSound;

	void Start () {

		

	}
	
	// Update is called once per frame
	void Update () {
				if (Input.GetButtonDown("Fire1")) 
		    	{
		      			ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		      			if(Physics.Raycast(ray,out hit,100))
		        		{
		      					if(hit.transform.name==transform.name){
									// The Rigidbody is added only on the first click; later clicks
									// reuse it and push it again.
									if (!hit.transform.gameObject.GetComponent<Rigidbody>())
									{
											hit.transform.gameObject.AddComponent(typeof(Rigidbody));					

									}
									GetComponent<AudioSource>().PlayOneShot(throwSound);
									hit.transform.GetComponent<Rigidbody>().AddForce(new Vector3 (-70,400,-500));
								}
					}
		    	}


	}

	IEnumerator OnCollisionEnter(Collision col){
		yield return new WaitForSeconds(2);

	}
}
