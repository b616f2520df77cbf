/*
 * Runs the in-game HUD and menus on an 800x480 virtual canvas that AutoResize stretches to the
 * real screen. Two flags choose what OnGUI draws: pause_bool shows the pause panel, game_over (set
 * by the GameOver message) shows the result panel, and with neither set it shows score, fuel bar
 * and pause button. Pausing sets Time.timeScale to 0, and each button on the pause panel sets it
 * back to 1 before resuming or loading a scene. CoinInc updates the score and stored high score,
 * and GassFull refills the bar.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class Game_GUI : MonoBehaviour
{
    public int Swidth;

    public int Sheight;

    public Texture popUp_bg;

    public Texture Pause_bg;

    public bool pause_bool;

    public AudioClip butn_Sound;

    public bool game_over;

    public GameObject BgSound;

    public GUIStyle pause_btn;

    public GUIStyle Home_btn;

    public GUIStyle Play_btn;

    public GUIStyle Retry_btn;

    public GUIStyle text_style;

    public GUIStyle score_style;

    public GUIStyle gass_style;

    public int Score_coin;

    public Texture progressBackground;

    public Texture progressForground;

    public float progress;

    public virtual void DrawProgress()
    {
        // Sizes come from the background texture; with a 30-pixel-high texture on the 480-high
        // canvas, the bar's top is at y 440 and the label's top is at y 435.
        GUI.Label(new Rect((float)100,
                           (float)(Sheight - progressBackground.height - 15),
                           (float)progressBackground.width,
                           (float)progressBackground.height),
                  "Gass",
                  gass_style);
        GUI.DrawTexture(new Rect((float)(Swidth / 2 - progressBackground.width / 2),
                                 (float)(Sheight - progressBackground.height - 10),
                                 (float)progressBackground.width,
                                 (float)progressBackground.height),
                        progressBackground);
        // The x position is centred on the foreground's full width, and only the drawn width is
        // multiplied by progress, so the bar fills from its left edge: progress 0.5 with a
        // 400-wide texture draws 200 pixels starting at x 200.
        GUI.DrawTexture(new Rect((float)(Swidth / 2 - progressForground.width / 2),
                                 (float)(Sheight - progressForground.height - 10),
                                 (float)progressForground.width * progress,
                                 (float)progressForground.height),
                        progressForground);
    }

    public virtual void CoinInc()
    {
        Score_coin++;
        // The high score is written as soon as it is passed, so the stored value is already
        // current when PopUp reads it.
        if (Score_coin > PlayerPrefs.GetInt("HighScore", 0))
        { PlayerPrefs.SetInt("HighScore", Score_coin); }
    }

    public virtual void Update()
    {
        // GetKey stays true while Escape is held, so the pause_bool guard keeps this from
        // re-running; at game over, Escape loads the "Main" scene instead.
        if (Input.GetKey(KeyCode.Escape) && ! pause_bool && ! game_over)
        {
            Time.timeScale = 0;
            pause_bool = true;
        }
        else
        {
            if (Input.GetKey(KeyCode.Escape) && game_over)
            { Application.LoadLevel("Main"); }
        }
    }

    public virtual void GameOver()
    {
        // Only the first GameOver message asks for an ad; later messages only set the flag again.
        if (! game_over)
        { gameObject.SendMessage("ShowAdd"); }
        game_over = true;
    }

    public virtual void Start()
    {
        // These assignments overwrite any inspector values, and every Rect in OnGUI assumes this
        // 800x480 canvas.
        Swidth = 800;
        Sheight = 480;
        // Adds an AudioSource for the button clip; playOnAwake is turned off so butn_Sound plays
        // only when a click calls Play, and the music on BgSound starts only when SoundFx is 1.
        gameObject.AddComponent(typeof(AudioSource));
        if (PlayerPrefs.GetInt("SoundFx", 1) == 1)
        { BgSound.audio.Play(); }
        audio.playOnAwake = false;
        audio.clip = butn_Sound;
    }

    public virtual void GassFull()
    {
        // progress is the 0-to-1 fraction that DrawProgress scales the foreground by; 1 draws the
        // full bar.
        progress = 1;
    }

    public virtual void OnGUI()
    {
        // Must run before any drawing, because it sets the GUI.matrix that scales every later Rect
        // in this pass.
        Game_GUI.AutoResize(Swidth, Sheight);
        // Pause takes precedence: if both flags are set, only the pause panel is drawn.
        if (pause_bool)
        {
            PausePopUp();
        }
        else
        {
            if (game_over && ! pause_bool)
            { PopUp(); }
        }
        // Score, fuel bar and pause button show only while the round is running.
        if (! pause_bool && ! game_over)
        {
            DrawProgress();
            // The label width borrows popUp_bg's width, so that texture must be assigned even
            // while no popup is shown.
            GUI.Label(new Rect((float)20, (float)30, (float)popUp_bg.width, (float)40),
                      Boo.Lang.Runtime.RuntimeServices.op_Addition("Score: ", Score_coin),
                      score_style);
            // Placed 85 pixels in from the right of the 800-wide canvas, at x 715, with a 79x75
            // hit area.
            if (GUI.Button(new Rect((float)(Swidth - 85), (float)30, (float)79, (float)75),
                           string.Empty,
                           pause_btn))
            {
                if (PlayerPrefs.GetInt("SoundFx", 1) == 1)
                { audio.Play(); }
                Time.timeScale = 0;
                pause_bool = true;
            }
        }
    }

    public virtual void PausePopUp()
    {
        // Inside the group, button Rects are relative to the panel's top-left corner, and the
        // panel itself is centred on the canvas.
        GUI.BeginGroup(new Rect((float)(Swidth / 2 - Pause_bg.width / 2),
                                (float)(Sheight / 2 - Pause_bg.height / 2),
                                (float)Pause_bg.width,
                                (float)Pause_bg.height));
        GUI.DrawTexture(new Rect((float)0, (float)0, (float)Pause_bg.width, (float)Pause_bg.height),
                        Pause_bg);
        // The three 68-wide buttons share the panel's vertical middle, at half-width minus 136,
        // minus 34 and plus 68; a 400-wide panel puts them at x 64, 166 and 268, with 34-pixel
        // gaps.
        if (GUI.Button(new Rect((float)(Pause_bg.width / 2 - 68 - 68),
                                (float)(Pause_bg.height / 2),
                                (float)68,
                                (float)71),
                       string.Empty,
                       Home_btn))
        {
            if (PlayerPrefs.GetInt("SoundFx", 1) == 1)
            { audio.Play(); }
            // timeScale is global and carries across scene loads, so it is restored before
            // loading; otherwise the new scene would start frozen.
            Time.timeScale = 1;
            Application.LoadLevel("Main");
        }
        if (GUI.Button(new Rect((float)(Pause_bg.width / 2 - (float)34),
                                (float)(Pause_bg.height / 2),
                                (float)68,
                                (float)71),
                       string.Empty,
                       Retry_btn))
        {
            if (PlayerPrefs.GetInt("SoundFx", 1) == 1)
            { audio.Play(); }
            Time.timeScale = 1;
            Application.LoadLevel(Application.loadedLevelName);
        }
        if (GUI.Button(new Rect(Pause_bg.width / 2 + (float)68,
                                (float)(Pause_bg.height / 2),
                                68,
                                71),
                       string.Empty,
                       Play_btn))
        {
            if (PlayerPrefs.GetInt("SoundFx", 1) == 1)
            { audio.Play(); }
            Time.timeScale = 1;
            // Clearing pause_bool makes the next OnGUI pass draw the HUD again.
            pause_bool = false;
        }
        GUI.EndGroup();
    }

    public virtual void PopUp()
    {
        // Drawn with the same Rect as the group, so the background lines up with the buttons and
        // labels placed inside it.
        GUI.DrawTexture(new Rect((float)(Swidth / 2 - popUp_bg.width / 2),
                                 (float)(Sheight / 2 - popUp_bg.height / 2),
                                 (float)popUp_bg.width,
                                 (float)popUp_bg.height),
                        popUp_bg);
        GUI.BeginGroup(new Rect((float)(Swidth / 2 - popUp_bg.width / 2),
                                (float)(Sheight / 2 - popUp_bg.height / 2),
                                (float)popUp_bg.width,
                                (float)popUp_bg.height));
        // Retry starts 40 pixels right of centre and Home ends 40 pixels left of centre, leaving
        // an 80-pixel gap; both sit flush with the panel's bottom edge at height minus 71.
        if (GUI.Button(new Rect((float)(popUp_bg.width / 2 + (float)40),
                                (float)(popUp_bg.height - 71),
                                (float)68,
                                (float)71),
                       string.Empty,
                       Retry_btn))
        {
            if (PlayerPrefs.GetInt("SoundFx", 1) == 1)
            { audio.Play(); }
            Application.LoadLevel(Application.loadedLevelName);
        }
        if (GUI.Button(new Rect((float)(popUp_bg.width / 2 - 68 - (float)40),
                                (float)(popUp_bg.height - 71),
                                (float)68,
                                (float)71),
                       string.Empty,
                       Home_btn))
        {
            if (PlayerPrefs.GetInt("SoundFx", 1) == 1)
            { audio.Play(); }
            Application.LoadLevel("Main");
        }
        // HighScore is read from PlayerPrefs on every frame, so it already includes this round
        // through CoinInc.
        GUI.Label(new Rect((float)0, (float)(popUp_bg.height / 2 - (float)50), (float)popUp_bg.width,
                           (float)60),
                  Boo.Lang.Runtime.RuntimeServices.op_Addition("HighScore: ",
                                                               PlayerPrefs.GetInt("HighScore", 0)),
                  text_style);
        GUI.Label(new Rect((float)0, (float)(popUp_bg.height / 2), (float)popUp_bg.width,
                           (float)40),
                  Boo.Lang.Runtime.RuntimeServices.op_Addition("Score: ", Score_coin),
                  text_style);
        GUI.EndGroup();
    }

    public static void AutoResize(int screenWidth, int screenHeight)
    {
        // Ratio of the real screen to the virtual canvas: a 1600x960 screen gives 2 by 2, so a
        // Rect at x 100 draws at 200; unequal ratios stretch the layout.
        Vector2 resizeRatio = new Vector2(Screen.width / UnityBuiltins.parseFloat(screenWidth),
                                          Screen.height / UnityBuiltins.parseFloat(screenHeight));
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1));
    }

    public virtual void Main()
    {
    }
}
