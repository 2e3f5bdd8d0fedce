/*
 * Makes one button out of two groups of three, named ButtonUp1-3 and ButtonDown1-3. On a Fire1
 * press every instance casts its own ray from the main camera, and only the one whose name matches
 * the hit object reacts. That button plays a click, records its number in GlobalVars.buttonUp or
 * buttonDown, returns all three buttons of its group to rest depth and then pushes itself in. Each
 * group therefore shows at most one pressed button, and the shared value holds the last one
 * clicked.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonPressed : MonoBehaviour
{
    private RaycastHit hit;
    private Ray ray;
    private GameObject findObj;
    public AudioClip clip;
	
	public virtual void Start()
	{
	}

    /// <summary>
    /// Puts ButtonUp1-3 back to local z = -0.45, the rest depth. Each must exist in the scene,
    /// since the result of Find is not null-checked.
    /// </summary>
    public virtual void resetUp()
    {
        this.findObj = GameObject.Find("ButtonUp1");
        Vector3 localPosition = this.findObj.transform.localPosition;
        localPosition.z = -0.45f;
        this.findObj.transform.localPosition = localPosition;
        this.findObj = GameObject.Find("ButtonUp2");
        localPosition = this.findObj.transform.localPosition;
        localPosition.z = -0.45f;
        this.findObj.transform.localPosition = localPosition;
        this.findObj = GameObject.Find("ButtonUp3");
        localPosition = this.findObj.transform.localPosition;
        localPosition.z = -0.45f;
        this.findObj.transform.localPosition = localPosition;
    }

    /// <summary>
    /// Same as resetUp, for ButtonDown1-3.
    /// </summary>
    public virtual void resetDown()
    {
        this.findObj = GameObject.Find("ButtonDown1");
        Vector3 localPosition = this.findObj.transform.localPosition;
        localPosition.z = -0.45f;
        this.findObj.transform.localPosition = localPosition;
        this.findObj = GameObject.Find("ButtonDown2");
        localPosition = this.findObj.transform.localPosition;
        localPosition.z = -0.45f;
        this.findObj.transform.localPosition = localPosition;
        this.findObj = GameObject.Find("ButtonDown3");
        localPosition = this.findObj.transform.localPosition;
        localPosition.z = -0.45f;
        this.findObj.transform.localPosition = localPosition;
    }

    public virtual void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            this.ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The match is by name, not by object, and the ray reaches 100 units.
            if (Physics.Raycast(this.ray, out this.hit, 100f) && (this.hit.transform.name == base.transform.name))
            {
                base.GetComponent<AudioSource>().PlayOneShot(this.clip);
                // Each of the six names sets its number, 1 to 3, in the matching group. Any other
                // name leaves both values alone but is still pushed below.
                string name = base.transform.name;
                if (name != null)
                {
                    if (!(name == "ButtonDown1"))
                    {
                        if (!(name == "ButtonDown2"))
                        {
                            if (!(name == "ButtonDown3"))
                            {
                                if (!(name == "ButtonUp1"))
                                {
                                    if (!(name == "ButtonUp2"))
                                    {
                                        if (name == "ButtonUp3")
                                        {
                                            GlobalVars.buttonUp = 3;
                                            this.resetUp();
                                        }
                                    }
                                    else
                                    {
                                        GlobalVars.buttonUp = 2;
                                        this.resetUp();
                                    }
                                }
                                else
                                {
                                    GlobalVars.buttonUp = 1;
                                    this.resetUp();
                                }
                            }
                            else
                            {
                                GlobalVars.buttonDown = 3;
                                this.resetDown();
                            }
                        }
                        else
                        {
                            GlobalVars.buttonDown = 2;
                            this.resetDown();
                        }
                    }
                    else
                    {
                        GlobalVars.buttonDown = 1;
                        this.resetDown();
                    }
                }
                // This runs after the group reset so the clicked button alone stays displaced, 0.1
                // along world z. In the reverse order, the reset would undo the push.
                float z = base.transform.position.z + 0.1f;
                Vector3 position = base.transform.position;
                position.z = z;
                base.transform.position = position;
            }
        }
    }
}
