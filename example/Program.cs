// The example host: plays Unity's part for the scripts of src/. It builds the two scenes in code with
// the values that the inspector would set, runs the frames in Unity's order, and takes typed commands
// from standard input, one a line; after each "frames N" it prints what the last frame drew and a
// status line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Order matters: Load stores a level's position here as Application.loadedLevel, and Frame
    /// maps a LoadLevel by index back to a name through it, so 0 is Main and 1 is Game; a name not
    /// listed gives -1.
    /// </summary>
    static readonly string[] Levels = { "Main", "Game" };

    public static void Main(string[] args)
    {
        // Tap and hold coordinates and the rectangles recorded in GUI.drawn are measured against
        // this 1600 by 960 screen, and the tests' expected rectangles assume it.
        Screen.width = 1600;
        Screen.height = 960;
        Load(args.Length > 0 ? args[0] : "Main");
        string line;
        while ((line = Console.ReadLine()) != null && line != "quit")
        {
            try
            {
                // Missing words give IndexOutOfRangeException, bad numbers FormatException and
                // unknown key names ArgumentException; any other exception, including one a script
                // method throws, which reflection wraps in TargetInvocationException, is not
                // caught here and leaves Main.
                Command(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("unknown command: " + line);
            }
        }
    }

    /// <summary>
    /// Loads a scene anew: its objects, then Awake, the scripts' top-level code (Main) and Start.
    /// </summary>
    public static void Load(string level)
    {
        Console.WriteLine("level " + level + " loaded");
        // Clearing the list drops every object of the previous scene, but statics such as
        // Time.timeScale, Input, GUI.hold and PlayerPrefs are not reset, so what a script set
        // there carries into the new scene.
        GameObject.all.Clear();
        Application.loadedLevelName = level;
        Application.loadedLevel = Array.IndexOf(Levels, level);
        if (level == "Game")
        {
            BuildGame();
        }
        else
        {
            BuildMain();
        }
        // Each message reaches every object before the next is sent, so all Awake calls come
        // before any Main and all Main calls before any Start; objects created during a message
        // miss it, since Send walks a snapshot.
        Send("Awake");
        Send("Main");
        Send("Start");
    }

    /// <summary>
    /// One frame: FixedUpdate unless time stands still, Update, LateUpdate and OnGUI, then the level
    /// that a script asked for.
    /// </summary>
    public static void Frame()
    {
        // A fixed 0.02 second step scaled by timeScale; at timeScale 0 deltaTime is 0 and
        // FixedUpdate is skipped, while Update and OnGUI still run, so a paused game still takes
        // input.
        Time.deltaTime = 0.02F * Time.timeScale;
        if (Time.timeScale != 0)
        { Send("FixedUpdate"); }
        Send("Update");
        Send("LateUpdate");
        // Cleared before the GUI pass, so after several frames only the last frame's calls remain
        // to be printed.
        GUI.drawn.Clear();
        foreach (GameObject o in GameObject.all.ToArray())
        {
            GUI.matrix = Matrix4x4.identity;
            o.SendMessage("OnGUI");
        }
        // A tap is cleared after one GUI pass, so it can press a Button only in the frame after
        // the tap command, while a hold keeps answering RepeatButton every frame until release.
        GUI.tap = null;
        // The request is taken and cleared before loading, so a LoadLevel made during the new
        // scene's Awake or Start stays pending until the end of the next frame; loads happen only
        // between frames.
        object requested = Application.requestedLevel;
        Application.requestedLevel = null;
        if (requested != null)
        { Load(requested is int index ? Levels[index] : (string)requested); }
    }

    public static void Command(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.Length > 0 ? word[0] : "")
        {
            case "frames":
                // With N of 0 or less no frame runs, but the previous frame's calls and the status
                // are still printed.
                for (int i = int.Parse(word[1]); i > 0; i--)
                { Frame(); }
                foreach (string call in GUI.drawn)
                { Console.WriteLine("  " + call); }
                Console.WriteLine(Status());
                break;
            case "key":
                // Enum.Parse is case-sensitive here, so the name must be written as the member,
                // e.g. Space; any third word other than down releases the key.
                if (word[2] == "down")
                { Input.keys.Add(Enum.Parse<KeyCode>(word[1])); }
                else
                { Input.keys.Remove(Enum.Parse<KeyCode>(word[1])); }
                break;
            case "axis":
                Input.axes[word[1]] = Number(word[2]);
                break;
            case "tap":
                GUI.tap = new Vector2(Number(word[1]), Number(word[2]));
                break;
            case "hold":
                GUI.hold = new Vector2(Number(word[1]), Number(word[2]));
                break;
            case "release":
                GUI.hold = null;
                break;
            case "hit":
                // The other object is found by name or, when the scene has none, created, so names
                // like Rock work without being built; a created object stays in GameObject.all
                // until the next load.
                GameObject.Find("Body").SendMessage("OnCollisionEnter",
                                                    new Collision { gameObject = GameObject.Find(word[1]) ?? new GameObject(word[1]) });
                break;
            case "speed":
                GameObject.Find("Body").rigidbody.velocity = new Vector3(Number(word[1]), 0, 0);
                break;
            case "send":
                GameObject receiver = GameObject.Find(word[1]);
                if (receiver)
                {
                    receiver.SendMessage(word[2]);
                }
                else
                { Console.WriteLine("no object named " + word[1]); }
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static void Send(string message)
    {
        foreach (GameObject o in GameObject.all.ToArray())
        { o.SendMessage(message); }
    }

    static float Number(string text)
    {
        // The invariant culture makes a dot the decimal separator whatever the machine's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Reads Engine, Car and Camera by name, which BuildCar creates in both scenes; speed comes
    /// from Move in Game and Move_main otherwise, and the objects with a SphereCollider, the two
    /// wheels, are listed with their last torque and frozen state.
    /// </summary>
    static string Status()
    {
        AudioSource engine = GameObject.Find("Engine").audio;
        return "level " + Application.loadedLevelName + ", time scale " + Time.timeScale
               + ", speed " + (Application.loadedLevelName == "Game" ? Move.CurrentSpeed : Move_main.CurrentSpeed) + " Km/h, "
               + string.Concat(GameObject.all.Where(o => o.GetComponent(typeof(SphereCollider)) != null)
                                     .Select(o => o.name + " torque " + o.rigidbody.torque + (o.rigidbody.freezeRotation ? " frozen, " : " free, ")))
               + "engine pitch " + engine.pitch.ToString("0.##", CultureInfo.InvariantCulture) + (engine.isPlaying ? " playing" : " stopped")
               + ", car " + GameObject.Find("Car").transform.position + ", camera " + GameObject.Find("Camera").transform.position
               + ", HighScore " + PlayerPrefs.GetInt("HighScore", 0) + ", SoundFx " + PlayerPrefs.GetInt("SoundFx", 1);
    }

    static Texture Blank(string name, int width, int height)
    {
        return new Texture { name = name, width = width, height = height };
    }

    static GUIStyle Style(string name)
    {
        return new GUIStyle { name = name };
    }

    static GameObject With(GameObject o, Type component)
    {
        o.AddComponent(component);
        return o;
    }

    /// <summary>
    /// The car, the parts its script looks up or is given, its engine sound and the camera that follows it.
    /// </summary>
    static void BuildCar(Type script, Type sound)
    {
        GameObject car = new GameObject("Car");
        GameObject body = With(new GameObject("Body"), typeof(Rigidbody));
        GameObject centerOfMass = new GameObject("CoM");
        centerOfMass.transform.localPosition = new Vector3(0, -0.3F, 0);
        GameObject smoke = With(new GameObject("Smoke"), typeof(ParticleAnimator));
        GameObject ensemble = new GameObject("Ensemble");
        GameObject[] wheels = { new GameObject("WheelBack"), new GameObject("WheelFront") };
        foreach (GameObject wheel in wheels)
        {
            // The back wheel gets radius 0.5 and the front 0.4; the tests' torques of 60 and 75
            // for a drive of 3 come from 3 / 0.5 × 10 and 3 / 0.4 × 10.
            With(wheel, typeof(Rigidbody));
            ((SphereCollider)wheel.AddComponent(typeof(SphereCollider))).radius = wheel.name == "WheelBack" ? 0.5F : 0.4F;
        }
        // dynamic lets one piece of code fill the same named members on Move or Move_main; a
        // member a script lacks fails only at run time, with a RuntimeBinderException.
        dynamic move = car.AddComponent(script);
        move.Car = car;
        move.CarBody = body;
        move.CenterOfMass = centerOfMass;
        move.Smoke = smoke;
        move.Ensemble = ensemble;
        move.Wheels = wheels;
        With(With(new GameObject("Engine"), typeof(AudioSource)), sound);
        // The camera follows the car's transform 10 units away; with the camera looking along x
        // and the car at x 3, the test expects x = 3 − 10 = −7.
        SmoothFollow2D follow = (SmoothFollow2D)new GameObject("Camera").AddComponent(typeof(SmoothFollow2D));
        follow.target = car.transform;
        follow.distance = 10;
    }

    static void BuildMain()
    {
        BuildCar(typeof(Move_main), typeof(CarSoundControllerMain));
        GameObject music = With(new GameObject("Sound"), typeof(AudioSource));
        Sound_UI sound = (Sound_UI)music.AddComponent(typeof(Sound_UI));
        sound.obj = music.audio;
        sound.gui = new GUISkin { customStyles = new[] { Style("MusicOn"), Style("MusicOff") } };
        ((PropsGUI)new GameObject("Props").AddComponent(typeof(PropsGUI))).car = Blank("car", 512, 256);
    }

    static void BuildGame()
    {
        BuildCar(typeof(Move), typeof(CarSoundController));
        // The crash check is put on Body, the object the hit command sends OnCollisionEnter to,
        // and is given this UI object, which holds Game_GUI.
        GameObject ui = new GameObject("UI");
        ((CarCrashCheck)GameObject.Find("Body").AddComponent(typeof(CarCrashCheck))).ui = ui;
        Game_GUI game = (Game_GUI)ui.AddComponent(typeof(Game_GUI));
        game.popUp_bg = Blank("popUp_bg", 400, 300);
        game.Pause_bg = Blank("Pause_bg", 400, 300);
        game.butn_Sound = new AudioClip { name = "click" };
        game.BgSound = With(new GameObject("BgSound"), typeof(AudioSource));
        game.pause_btn = Style("pause_btn");
        game.Home_btn = Style("Home_btn");
        game.Play_btn = Style("Play_btn");
        game.Retry_btn = Style("Retry_btn");
        game.text_style = Style("text_style");
        game.score_style = Style("score_style");
        game.gass_style = Style("gass_style");
        game.progressBackground = Blank("progressBackground", 300, 30);
        game.progressForground = Blank("progressForground", 300, 30);
        // AdmobInterstitial shares the UI object with Game_GUI, so a message sent to UI reaches
        // both.
        ui.AddComponent(typeof(AdmobInterstitial));
        Gui touch = (Gui)new GameObject("Gui").AddComponent(typeof(Gui));
        touch.TransparentStyle = Style("TransparentStyle");
        touch.LeftBtnTexture = Blank("LeftBtnTexture", 64, 64);
        touch.RightBtnTexture = Blank("RightBtnTexture", 64, 64);
        touch.HandbrakeBtnTexture = Blank("HandbrakeBtnTexture", 64, 64);
        touch.FlipBtnTexture = Blank("FlipBtnTexture", 64, 64);
        touch.ResetBtnTexture = Blank("ResetBtnTexture", 64, 64);
        touch.TouchButtonsEnabledLocal = true;
    }
}
