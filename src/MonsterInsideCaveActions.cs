/*
 * Runs the cave monster's sequence, held in GlobalVars.MonsterInsideCaveAction: 0 idle, 1 walking
 * forward at one unit per second, 2 attacking once it reaches caveExitDestroyer. After more than
 * two seconds of attack, it returns to idle, gives the stone a Rigidbody and pushes it along -z,
 * then sets state 3, which lets CaveExit work.
 */
using System;
using UnityEngine;

[Serializable]
public class MonsterInsideCaveActions : MonoBehaviour
{
    private float timeToAttack;
    public Transform stone;
    public AudioClip clip;
	
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (GlobalVars.MonsterInsideCaveAction == 1)
        {
            base.transform.Translate(Vector3.forward * Time.deltaTime);
        }
        if (GlobalVars.MonsterInsideCaveAction == 2)
        {
            this.timeToAttack += Time.deltaTime;
            if (!base.GetComponent<Animation>().IsPlaying("attack"))
            {
                base.GetComponent<Animation>().Play("attack");
            }
        }
        // The timer grows only in state 2 and is zeroed here, so the stone gets its Rigidbody only
        // once.
        if (!(this.timeToAttack <= 2f))
        {
            GlobalVars.MonsterInsideCaveAction = 0;
            base.GetComponent<Animation>().Play("idle");
            this.stone.gameObject.AddComponent(typeof(Rigidbody));
            base.GetComponent<AudioSource>().PlayOneShot(this.clip);
            this.stone.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0f, 0f, -300f));
            this.timeToAttack = 0f;
            GlobalVars.MonsterInsideCaveAction = 3;
        }
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        if ((col.transform.name == "caveExitDestroyer") && (GlobalVars.MonsterInsideCaveAction == 1))
        {
            GlobalVars.MonsterInsideCaveAction = 2;
            base.GetComponent<Animation>().Play("attack");
        }
    }
}
