/*
 * Draws a single button on a 1280x800 canvas that flips the stored SoundFx preference between 1
 * and 0 and starts or stops the music in obj to match. sound_Tex names the GUISkin style,
 * "MusicOn" or "MusicOff", so the icon follows the setting. Start picks the style from the stored
 * value, which defaults to on when nothing is saved. Other scripts poll the same key, so a change
 * here reaches them through their own checks.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class Sound_UI : MonoBehaviour
{
    public AudioSource obj;

    public int Swidth;

    public int Sheight;

    public string sound_Tex;

    public GUISkin gui;

    public Sound_UI()
    {
        Swidth = 1280;
        Sheight = 800;
    }

    public virtual void Start()
    {
        if (PlayerPrefs.GetInt("SoundFx", 1) == 1)
        {
            sound_Tex = "MusicOn";
            obj.Play();
        }
        else
        { sound_Tex = "MusicOff"; }
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        Sound_UI.AutoResize(Swidth, Sheight);
        // Bottom-left corner: 30 from the left and 800 − 106 − 30 = 664 from the top, with a
        // 97x106 hit area.
        if (GUI.Button(new Rect((float)30,
                                (float)(Sheight - 106 - 30),
                                (float)97,
                                (float)106),
                       string.Empty,
                       gui.GetStyle(sound_Tex)))
        {
            if (PlayerPrefs.GetInt("SoundFx", 1) == 1)
            { obj.Play(); }
            // The branch reads the stored preference, not sound_Tex, so each click inverts
            // whatever value is saved.
            if (PlayerPrefs.GetInt("SoundFx", 1) == 1)
            {
                PlayerPrefs.SetInt("SoundFx", 0);
                obj.Stop();
                sound_Tex = "MusicOff";
            }
            else
            {
                PlayerPrefs.SetInt("SoundFx", 1);
                obj.Play();
                sound_Tex = "MusicOn";
            }
        }
    }

    public static void AutoResize(int screenWidth, int screenHeight)
    {
        Vector2 resizeRatio = new Vector2(Screen.width / UnityBuiltins.parseFloat(screenWidth),
                                          Screen.height / UnityBuiltins.parseFloat(screenHeight));
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1));
    }

    public virtual void Main()
    {
    }
}
