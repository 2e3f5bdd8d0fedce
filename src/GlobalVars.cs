/*
 * Holds the game state that every script shares, as static fields that keep their values across
 * scene loads. The instance field CheckPoint is the only per-scene setting: Awake copies it into
 * cp and clears dead. Actions.Start runs after that, so it places the hero at that scene's
 * checkpoint.
 */
using System;
using UnityEngine;

[Serializable]
public class GlobalVars : MonoBehaviour
{
    [System.NonSerialized]
    public static int cp;
    [System.NonSerialized]
    public static bool dead;
    /// <summary>
    /// Actions keeps this at +1 or -1, and the sign means sound on or off.
    /// </summary>
    [System.NonSerialized]
    public static int music = 1;
    [System.NonSerialized]
    public static int buttonUp;
    [System.NonSerialized]
    public static int buttonDown;
    [System.NonSerialized]
    public static bool caveEnter;
    public int CheckPoint;
    [System.NonSerialized]
    public static bool page1Found;
    [System.NonSerialized]
    public static bool page2Found;
    [System.NonSerialized]
    public static bool page3Found;
    [System.NonSerialized]
    public static bool page4Found;
    [System.NonSerialized]
    public static int MonsterInsideCaveAction;
    [System.NonSerialized]
    public static int CurrentPillarBall;
    [System.NonSerialized]
    public static int CorrectPillarBall;
    [System.NonSerialized]
    public static bool win; 

    public virtual void Awake()
    {
        GlobalVars.cp = this.CheckPoint;
        GlobalVars.dead = false;
    }
}
