/*
 * Turns touch and keyboard state into the static driving flags on Move and draws an optional help
 * overlay. While touch buttons are on and the game is not paused, OnGUI treats the right half of
 * the 800x480 canvas below y 150 as the throttle and the left half as the handbrake, rewriting
 * Move.axisH, CarMoveLeft, CarMoveRight and CarHandbrake on each GUI event. When paused with touch
 * on, it holds the handbrake instead. Update copies the local touch setting into the static flag
 * that Move reads and keeps the car braked until the first drive input.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class Gui : MonoBehaviour
{
    public bool GuiEnabled;

    /// <summary>
    /// Static mirror of TouchButtonsEnabledLocal, refreshed in each Update, so Move can choose
    /// touch or keyboard input without a reference to this component.
    /// </summary>
    [NonSerialized]
    public static bool TouchButtonsEnabledGlobal;

    public bool TouchButtonsEnabledLocal;

    public GUIStyle TransparentStyle;

    public Texture LeftBtnTexture;

    public Texture RightBtnTexture;

    public Texture HandbrakeBtnTexture;

    public Texture FlipBtnTexture;

    public Texture ResetBtnTexture;

    public int Swidth;

    public int Sheight;

    public bool pause_;

    /// <summary>
    /// Stays true until the first touch on the drive area or the first keyboard drive, so the car
    /// remains braked from the start until the player drives.
    /// </summary>
    public bool game_start;

    public Gui()
    {
        GuiEnabled = true;
        Swidth = 800;
        Sheight = 480;
        game_start = true;
    }

    public virtual void GamePaused()
    {
        pause_ = true;
    }

    public virtual void GameResume()
    {
        pause_ = false;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Copied every frame, so a change to the local flag applies on the next frame; because the
        // field is static, with several Gui components the last one updated wins.
        TouchButtonsEnabledGlobal = TouchButtonsEnabledLocal;
        if (game_start)
        {
            // GetAxis returns 0 with no key held, so game_start and the brake stay on until a
            // Horizontal key moves the axis; after that, this block is skipped and the brake is
            // left to touch or the Space key.
            game_start = Input.GetAxis("Horizontal") == 0;
            Move.CarHandbrake = game_start;
        }
    }

    public static void AutoResize(int screenWidth, int screenHeight)
    {
        // Screen size divided by the virtual size sets GUI.matrix, so later Rects in this pass are
        // in canvas units.
        Vector2 resizeRatio = new Vector2(Screen.width / UnityBuiltins.parseFloat(screenWidth),
                                          Screen.height / UnityBuiltins.parseFloat(screenHeight));
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1));
    }

    public virtual void OnGUI()
    {
        Gui.AutoResize(Swidth, Sheight);
        if (GuiEnabled)
        {
            GUI.Box(new Rect((float)40, (float)40, (float)160, (float)60), "Statistics");
            // Shows Move.CurrentSpeed, which Move.GetCurrentspeed fills from the body's speed in
            // km/h.
            GUI.Label(new Rect((float)50,
                               (float)60,
                               (float)Screen.width,
                               (float)Screen.height),
                      Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Current speed: ",
                                                                                                                Move.CurrentSpeed),
                                                                   " Km/h"));
            GUI.Box(new Rect((float)40,
                             (float)(Screen.height - 130),
                             (float)250,
                             (float)120),
                    "Steering");
            GUI.Label(new Rect((float)50,
                               (float)(Screen.height - 100),
                               (float)Screen.width,
                               (float)Screen.height),
                      "\'A\' or \'Left arrow\' - Move back/brake");
            GUI.Label(new Rect((float)50,
                               (float)(Screen.height - 85),
                               (float)Screen.width,
                               (float)Screen.height),
                      "\'D\' or \'Right arrow\' - Move forward/gas");
            GUI.Label(new Rect((float)50,
                               (float)(Screen.height - 70),
                               (float)Screen.width,
                               (float)Screen.height),
                      "\'Space\' - Handbrake");
            GUI.Label(new Rect((float)50,
                               (float)(Screen.height - 55),
                               (float)Screen.width,
                               (float)Screen.height),
                      "\'R\' - Reload level");
            GUI.Label(new Rect((float)50,
                               (float)(Screen.height - 40),
                               (float)Screen.width,
                               (float)Screen.height),
                      "\'Z\' - Flip the car");
        }
        if (TouchButtonsEnabledLocal && ! pause_)
        {
            // A missing texture logs an error on every GUI pass and skips all touch handling, so
            // the Move flags keep their last values.
            if (! LeftBtnTexture || ! RightBtnTexture || ! HandbrakeBtnTexture || ! FlipBtnTexture || ! ResetBtnTexture)
            {
                Debug.LogError("Please assign all button textures in the inspector!");
            }
            else
            {
                // RepeatButton returns true on every event while the touch or mouse is held inside
                // the area, unlike Button, which fires once; Swidth/2 is 400, so the area spans x
                // 400 to 800 from y 150 down.
                if (GUI.RepeatButton(new Rect(Swidth / 2,
                                              (float)150,
                                              (float)(Swidth / 2),
                                              (float)Sheight),
                                     string.Empty,
                                     TransparentStyle))
                {
                    // axisH 1 is full throttle, because Move.InputGetAxis falls back to it when
                    // the real axis is within 0.005 of zero; the else branch clears all three
                    // values, so the car coasts as soon as the finger lifts.
                    Move.axisH = 1;
                    game_start = false;
                    Move.CarMoveRight = true;
                    Move.CarMoveLeft = false;
                }
                else
                {
                    Move.axisH = 0;
                    Move.CarMoveLeft = false;
                    Move.CarMoveRight = false;
                }
                if (GUI.RepeatButton(new Rect((float)0, (float)150, (float)(Swidth / 2), (float)Sheight),
                                     string.Empty,
                                     TransparentStyle))
                { Move.CarHandbrake = true; }
                else
                {
                    // While game_start is still true, releasing the left area must not clear the
                    // start brake that Update set.
                    if (! game_start)
                    { Move.CarHandbrake = false; }
                }
            }
        }
        else if (TouchButtonsEnabledLocal)
        { Move.CarHandbrake = true; }
    }

    public virtual void Reset()
    {
        // Reloads the current scene by index; Move.Start then clears the static flags again.
        Application.LoadLevel(Application.loadedLevel);
    }

    public virtual void Main()
    {
    }
}
