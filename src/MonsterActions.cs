/*
 * Moves the monster 0.015 units along its own forward axis each frame while its walk animation
 * plays. Outside the z range 143 to 154, it writes the rotation's y component directly and sets
 * dir to 1 below that range and 0 above it.
 */
using System;
using UnityEngine;

[Serializable]
public class MonsterActions : MonoBehaviour
{
	public int dir;
	
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (base.GetComponent<Animation>().IsPlaying("walk"))
        {
            base.transform.Translate(0f, 0f, 0.015f);
        }
        if (!(base.transform.position.z >= 143f))
        {
            Quaternion rotation = base.transform.rotation;
            rotation.y = 0f;
            base.transform.rotation = rotation;
            this.dir = 1;
        }
        if (!(base.transform.position.z <= 154f))
        {
            Quaternion q = base.transform.rotation;
            q.y = 360f;
            base.transform.rotation = q;
            this.dir = 0;
        }
    }
}
