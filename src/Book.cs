/*
 * Shows an 800 by 600 texture centred on screen when the player clicks this object, and plays a
 * sound. Clicks on objects named page1 to page4 set matching shared flags in GlobalVars.
 */
using UnityEngine;
[System.Serializable]
public class Book : MonoBehaviour {
	
	private RaycastHit hit;
	private Ray ray;
	public Texture aTexture;
	public bool display = false;
	public string URLtoGo;
	
	public AudioClip clip;
	
	// Use this for initialization
	void Start () {
			
	
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetButtonDown("Fire1")) 
    	{
      			ray=Camera.main.ScreenPointToRay(Input.mousePosition);
      			// The ray reaches at most 100 units. The page checks run on every hit, not only on
      			// hits on this object.
      			if(Physics.Raycast(ray,out hit,100))
        		{
					if(hit.transform.name=="page1")
						GlobalVars.page1Found=true;
					if(hit.transform.name=="page2")
						GlobalVars.page2Found=true;
					if(hit.transform.name=="page3")
						GlobalVars.page3Found=true;
					if(hit.transform.name=="page4")
						GlobalVars.page4Found=true;
    					if(hit.transform.name==transform.name){
					display = true;
					GetComponent<AudioSource>().PlayOneShot(clip);
					}
					}
    	}


	}
	void OnGUI () {
    	// With no texture assigned, an error is logged on each OnGUI call and nothing is drawn.
    	if (!aTexture) { 
        Debug.LogError("Assign a Texture in the inspector."); 
        return; 
    	}

    	if (display){
    	// On a 1024 by 768 screen, the texture's top-left corner lands at (112, 84).
    	GUI.DrawTexture(new Rect(Mathf.Floor((Screen.width-800)/2), Mathf.Floor((Screen.height-600)/2), 800,600), aTexture);

    	// The close button sits 430 right and 545 down from the texture's corner, inside its area;
    	// clicking it hides the texture.
    	if(GUI.Button (new Rect(Mathf.Floor((Screen.width-800)/2)+430,Mathf.Floor((Screen.height-600)/2)+545,90,30),"Κλείσιμο"))
    	display=false; 
   		 }
	}

}
