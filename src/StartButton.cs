/*
 * Clicking this object within 100 units launches whatToMove with a swoosh and a particle
 * animation, but only when the shared button counters read up 2 and down 3. Otherwise it just
 * plays a sound.
 */
using UnityEngine;
[System.Serializable]
public class StartButton : MonoBehaviour {
	
	private RaycastHit hit;
	private Ray ray;
	public Transform whatToMove;
	public float force=0.5f;
	public GameObject particle;
	
	public AudioClip clip;
	public AudioClip clipSwoosh;
	
	// Use this for initialization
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
						if(GlobalVars.buttonUp==2 && GlobalVars.buttonDown==3 ){
							GetComponent<AudioSource>().PlayOneShot(clipSwoosh);
						 
		 					particle.GetComponent<Animation>().Play();
  							 
							// -Vector3.left points along +x, so with force 0.5 the body gets (0.5,
							// 0, 0) on each click.
							whatToMove.GetComponent<Rigidbody>().AddForce(-Vector3.left * force);
						}else{
							GetComponent<AudioSource>().PlayOneShot(clip);
						}
					}
					}
    	}


	}
}
