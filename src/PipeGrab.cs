/*
 * Sorts balls tagged Software or Hardware as they hit this pipe. Each hit pushes the ball onward,
 * advances a shared counter, and colours the next pillarBall object green if the ball matches the
 * pipe or red if not. Once eight balls have arrived and all eight were correct, the bridge
 * animation plays.
 */
using UnityEngine;
[System.Serializable]
public class PipeGrab : MonoBehaviour {

	public AudioClip clip;
	private GameObject obj;
	public GameObject bridge;
	public AudioClip bridgeSound;

	void OnCollisionEnter (Collision col){
		
		if(col.transform.tag=="Software" || col.transform.tag=="Hardware"){
			GetComponent<AudioSource>().PlayOneShot(clip);
			Vector3 position = col.transform.position;
			position.z += 1.5f;
			col.transform.position = position;
						col.transform.GetComponent<Rigidbody>().AddForce(new Vector3 (0,0,600));
			GlobalVars.CurrentPillarBall += 1;
			// The counter is raised first, so the first ball colours pillarBall1.
			obj = GameObject.Find("pillarBall" + GlobalVars.CurrentPillarBall);
			if((transform.name=="hardwarePipeGrab" && col.transform.tag== "Hardware") || (transform.name=="softwarePipeGrab" && col.transform.tag== "Software")){
				obj.GetComponent<Renderer>().material.color = Color.green;
				GlobalVars.CorrectPillarBall +=1 ;
			}else{
				obj.GetComponent<Renderer>().material.color = Color.red;
			}
			
			// Both counts must equal exactly eight, so a single wrong ball keeps the bridge
			// animation from playing.
			if(GlobalVars.CorrectPillarBall==8 && GlobalVars.CurrentPillarBall==8){
				GetComponent<AudioSource>().PlayOneShot(bridgeSound);
				bridge.GetComponent<Animation>().Play();
			}
		}
	}
}
