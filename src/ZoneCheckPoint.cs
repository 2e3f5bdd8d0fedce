/*
 * Raises the shared checkpoint to this Zone when the Hero enters, and never lowers it.
 */
using UnityEngine;
[System.Serializable]
public class ZoneCheckPoint : MonoBehaviour {

	public int Zone;

	void OnTriggerEnter(Collider col){
		if(col.transform.tag=="Hero" && GlobalVars.cp<Zone)
		GlobalVars.cp=Zone;
	}
}
