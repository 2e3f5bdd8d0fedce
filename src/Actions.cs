/*
 * Drives the hero object: it places the hero at a checkpoint pose, respawns it there when the
 * shared dead flag is raised, launches fireworks after a win and draws the in-game HUD. Other
 * scripts only set static GlobalVars flags such as dead or win, and this Update acts on them in
 * the next frame. Start must run after GlobalVars.Awake has copied the scene's checkpoint into cp,
 * because the first placement reads that value. The reset button reuses the same dead path and, at
 * checkpoint 6, also restores the pillar-ball puzzle.
 */
using System;
using UnityEngine;

[Serializable]
public class Actions : MonoBehaviour
{
    public Texture pageTexture;
    public Texture soundONTexture;
    public Texture soundOFFTexture;
    public Texture menuTexture;
    public AudioClip FireworkSound;
    private GameObject obj;
    private int i;
    /// <summary>
    /// Rotation of SHChrome captured in Start; the reset button gives it to all eight puzzle
    /// pieces.
    /// </summary>
    private Quaternion rotReset;
    private Texture soundTexture;
    public Transform Firework;
    /// <summary>
    /// Fireworks launched since the win; each one lowers the chance of the next, and the third
    /// returns to the menu.
    /// </summary>
    private int numFireworks;

    /// <summary>
    /// Maps GlobalVars.cp to a fixed position and yaw. Values -1 through 7 each have a pose, and
    /// any other value leaves the transform untouched. Poses 4 and 5 match the targets that
    /// CaveEntrance and CaveExit use.
    /// </summary>
    public virtual void goToCheckPoint()
    {
        int num = GlobalVars.cp;
        if (num == -1)
        {
            base.transform.position = new Vector3(157f, 68f, 151f);
            // Only the yaw is meant; pitch and roll come out as zero because eulerAngles replaces
            // all three angles.
            Quaternion rotation = base.transform.rotation;
            rotation.eulerAngles = new Vector3(0f, 255f, 0f);
            base.transform.rotation = rotation;
        }
        else if (num == 0)
        {
            base.transform.position = new Vector3(58f, 81f, 30f);
            Quaternion rotation = base.transform.rotation;
            rotation.eulerAngles = new Vector3(0f, -7f, 0f);
            base.transform.rotation = rotation;
        }
        else if (num == 1)
        {
            base.transform.position = new Vector3(16.5f, 80f, 69f);
            Quaternion rotation = base.transform.rotation;
            rotation.eulerAngles = new Vector3(0f, -121f, 0f);
            base.transform.rotation = rotation;
        }
        else if (num == 2)
        {
            base.transform.position = new Vector3(50f, 67.1f, 85f);
            Quaternion rotation = base.transform.rotation;
            rotation.eulerAngles = new Vector3(0f, -37f, 0f);
            base.transform.rotation = rotation;
        }
        else if (num == 3)
        {
            base.transform.position = new Vector3(61f, 67.1f, 136f);
            Quaternion rotation = base.transform.rotation;
            rotation.eulerAngles = new Vector3(0f, 63f, 0f);
            base.transform.rotation = rotation;
        }
        else if (num == 4)
        {
            base.transform.position = new Vector3(85f, 59f, 300f);
            Quaternion rotation = base.transform.rotation;
            rotation.eulerAngles = new Vector3(0f, 85f, 0f);
            base.transform.rotation = rotation;
        }
        else if (num == 5)
        {
            base.transform.position = new Vector3(100f, 68f, 75f);
            Quaternion rotation = base.transform.rotation;
            rotation.eulerAngles = new Vector3(0f, 180f, 0f);
            base.transform.rotation = rotation;
        }
        else if (num == 6)
        {
            base.transform.position = new Vector3(119f, 68f, 37f);
            Quaternion rotation = base.transform.rotation;
            rotation.eulerAngles = new Vector3(0f, 142f, 0f);
            base.transform.rotation = rotation;
        }
        else if (num == 7)
        {
            base.transform.position = new Vector3(174f, 68f, 77f);
            Quaternion rotation = base.transform.rotation;
            rotation.eulerAngles = new Vector3(0f, 357f, 0f);
            base.transform.rotation = rotation;
        }
    }

    public virtual void Start()
    {
        // Placement uses the cp that GlobalVars.Awake copied from the scene. cp is then set to 0,
        // so a later death returns to checkpoint 0 until something changes cp again.
        this.goToCheckPoint();
        this.obj = GameObject.Find("SHChrome");
        this.rotReset = this.obj.transform.rotation;
        this.soundTexture = this.soundONTexture;
        this.numFireworks = 0;
        // These are statics that survive a scene reload, so they are cleared here on every level
        // start.
        GlobalVars.CurrentPillarBall = 0;
        GlobalVars.CorrectPillarBall = 0;
        GlobalVars.win = false;
        GlobalVars.cp = 0;
    }

    public virtual void Update()
    {
        // Any script can raise dead; the respawn happens here, and clearing the flag makes it run
        // once per death.
        if (GlobalVars.dead)
        {
            this.goToCheckPoint();
            GlobalVars.dead = false;
        }
        // Random.Range over 0 to 100 + 100n, floored, equals 5 about once in 100 + 100n frames:
        // roughly 1 in 100 before the first firework, 1 in 200 before the second and 1 in 300
        // before the third.
        if (GlobalVars.win && (Mathf.FloorToInt(UnityEngine.Random.Range(0f, 100f + (this.numFireworks * 100f))) == 5))
        {
            UnityEngine.Object.Instantiate(this.Firework, base.transform.position, Quaternion.identity);
            this.numFireworks++;
            base.GetComponent<AudioSource>().PlayOneShot(this.FireworkSound);
            // The third firework ends the level by loading the Menu scene.
            if (this.numFireworks == 3)
            {
                Application.LoadLevel("Menu");
            }
        }
    }

    /// <summary>
    /// Same effect as setting the flag directly; the respawn follows in the next Update.
    /// </summary>
    public virtual void setDead()
    {
        GlobalVars.dead = true;
    }

    public virtual void OnGUI()
    {
        // One page icon per found page, stacked down the left edge in 70-pixel steps (y = 10, 80,
        // 150, 220).
        if (GlobalVars.page1Found)
        {
            GUI.DrawTexture(new Rect(10f, 10f, 80f, 60f), this.pageTexture, ScaleMode.ScaleToFit, false, 0f);
        }
        if (GlobalVars.page2Found)
        {
            GUI.DrawTexture(new Rect(10f, 80f, 80f, 60f), this.pageTexture, ScaleMode.ScaleToFit, false, 0f);
        }
        if (GlobalVars.page3Found)
        {
            GUI.DrawTexture(new Rect(10f, 150f, 80f, 60f), this.pageTexture, ScaleMode.ScaleToFit, false, 0f);
        }
        if (GlobalVars.page4Found)
        {
            GUI.DrawTexture(new Rect(10f, 220f, 80f, 60f), this.pageTexture, ScaleMode.ScaleToFit, false, 0f);
        }
        if (GUI.Button(new Rect(Screen.width - 60, Screen.height - 60, 50f, 50f), this.soundTexture))
        {
            // music stays at +1 or -1, so multiplying by -1 flips it; the sign picks the icon and
            // whether the AudioSource plays.
            GlobalVars.music *= -1;
            if (GlobalVars.music > 0)
            {
                this.soundTexture = this.soundONTexture;
                base.GetComponent<AudioSource>().Play();
            }
            if (GlobalVars.music < 0)
            {
                this.soundTexture = this.soundOFFTexture;
                base.GetComponent<AudioSource>().Stop();
            }
        }
        if (GUI.Button(new Rect(Screen.width - 120, Screen.height - 60, 50f, 50f), this.menuTexture))
        {
            Application.LoadLevel("Menu");
        }
        // Raising dead sends the hero back to its checkpoint on the next Update.
        if (GUI.Button(new Rect(Screen.width - 230, Screen.height - 60, 100f, 50f), "Επαναφορά"))
        {
            GlobalVars.dead = true;
            // At checkpoint 6 the pillar-ball puzzle is also restored: the counters are zeroed,
            // pillarBall1 to pillarBall8 turn white, and eight pieces move back to fixed spots
            // with the rotation saved in Start. Each name must exist in the scene, because Find
            // results are used without a null check.
            if (GlobalVars.cp == 6)
            {
                GlobalVars.CurrentPillarBall = 0;
                GlobalVars.CorrectPillarBall = 0;
                for (this.i = 1; this.i < 9; this.i++)
                {
                    this.obj = GameObject.Find("pillarBall" + this.i);
                    this.obj.GetComponent<Renderer>().material.color = Color.white;
                }
                this.obj = GameObject.Find("SHChrome");
                this.obj.transform.position = new Vector3(159f, 67.4f, 28f);
                this.obj.transform.rotation = this.rotReset;
                this.obj = GameObject.Find("SHWord");
                this.obj.transform.position = new Vector3(154f, 67.4f, 28f);
                this.obj.transform.rotation = this.rotReset;
                this.obj = GameObject.Find("SHRam");
                this.obj.transform.position = new Vector3(154f, 67.4f, 33f);
                this.obj.transform.rotation = this.rotReset;
                this.obj = GameObject.Find("SHCpu");
                this.obj.transform.position = new Vector3(157f, 67.4f, 25f);
                this.obj.transform.rotation = this.rotReset;
                this.obj = GameObject.Find("SHMotherboard");
                this.obj.transform.position = new Vector3(159f, 67.4f, 34f);
                this.obj.transform.rotation = this.rotReset;
                this.obj = GameObject.Find("SHPhotoshop");
                this.obj.transform.position = new Vector3(162f, 67.4f, 31f);
                this.obj.transform.rotation = this.rotReset;
                this.obj = GameObject.Find("SHDVD");
                this.obj.transform.position = new Vector3(150f, 67.4f, 26f);
                this.obj.transform.rotation = this.rotReset;
                this.obj = GameObject.Find("SHPaint");
                this.obj.transform.position = new Vector3(149f, 67.4f, 33f);
                this.obj.transform.rotation = this.rotReset;
            }
        }
    }
}
