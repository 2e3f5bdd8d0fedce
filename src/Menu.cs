/*
 * Draws the main menu with IMGUI and switches on selection: 0 shows the background and five
 * buttons, while 1, 2 or 3 show the help, about or credits picture full screen. The first button
 * loads the Main scene and the last quits.
 */
using System;
using UnityEngine;

[Serializable]
public class Menu : MonoBehaviour
{
	public Texture backgr;
	public Texture about;
	public Texture credits;
	public Texture help;
	public Texture back;
	private int selection;
	public GUISkin skin;
	
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		GUI.skin = this.skin;
		// 0 is the menu. Any other value shows a picture plus a bottom-right back button that
		// resets selection to 0.
		int num = this.selection;
		if (num != 0)
		{
			if (num == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.help, ScaleMode.StretchToFill);
			}
			else if (num == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.about, ScaleMode.StretchToFill);
			}
			else if (num == 3)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.credits, ScaleMode.StretchToFill);
			}
		}
		else
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.backgr, ScaleMode.StretchToFill);
			// Buttons are stacked 60 pixels apart from mid-height and are each 50 tall, leaving
			// 10-pixel gaps.
			if (GUI.Button(new Rect((Screen.width / 2) - 100, Screen.height / 2, 300f, 50f), "Έναρξη"))
			{
				Application.LoadLevel("Main");
			}
			if (GUI.Button(new Rect((Screen.width / 2) - 100, (Screen.height / 2) + 60, 300f, 50f), "Βοήθεια"))
			{
				this.selection = 1;
			}
			if (GUI.Button(new Rect((Screen.width / 2) - 100, (Screen.height / 2) + 120, 300f, 50f), "Σχετικά"))
			{
				this.selection = 2;
			}
			if (GUI.Button(new Rect((Screen.width / 2) - 100, (Screen.height / 2) + 180, 300f, 50f), "Πηγές"))
			{
				this.selection = 3;
			}
			if (GUI.Button(new Rect((Screen.width / 2) - 100, (Screen.height / 2) + 240, 300f, 50f), "Έξοδος"))
			{
				Application.Quit();
			}
		}
		if ((this.selection > 0) && GUI.Button(new Rect(Screen.width - 50, Screen.height - 50, 50f, 50f), this.back))
		{
			this.selection = 0;
		}
	}
}
