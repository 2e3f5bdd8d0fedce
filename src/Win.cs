using UnityEngine;
[System.Serializable]
public class Win : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
		// Only an object named exactly BitProffessor entering this trigger sets the win flag.
		if(col.transform.name=="BitProffessor")
		GlobalVars.win =true;
	}
}
