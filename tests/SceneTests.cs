using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the jobs of both scenes through the example's scene building, frame loop and commands.
/// </summary>
public class SceneTests
{
    readonly StringWriter output = new StringWriter();

    public SceneTests()
    {
        Console.SetOut(output);
        Screen.width = 1600;
        Screen.height = 960;
        Time.timeScale = 1;
        Input.keys.Clear();
        Input.axes.Clear();
        GUI.hold = null;
        AndroidJavaObject.fill = true;
        // PlayerPrefs here has no way to delete a key, so both are set to the defaults that Status
        // falls back to: HighScore 0, SoundFx 1.
        PlayerPrefs.SetInt("HighScore", 0);
        PlayerPrefs.SetInt("SoundFx", 1);
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        { Program.Command(command); }
    }

    static T Script<T>(string objectName)
    {
        // Casts through object because T is unconstrained; a missing object throws, while a
        // missing component gives null.
        return (T)(object)GameObject.Find(objectName).GetComponent(typeof(T));
    }

    static Rigidbody Wheel(string name)
    {
        return GameObject.Find(name).rigidbody;
    }

    static bool Drawn(string call)
    {
        // Matches the whole recorded text, with the rectangle formatted to at most two decimals,
        // so kind, rectangle and content must all be exact.
        return GUI.drawn.Contains(call);
    }

    [Fact]
    public void HoldingTheRightHalfDrivesEachWheelAndShowsTheSpeed()
    {
        Program.Load("Game");
        Run("hold 1200 200", "frames 2");
        Assert.Equal(0, Wheel("WheelBack").torque.z);
        Run("hold 1200 700", "speed 10", "frames 2");
        // Velocity 15 * 1 * 0.02 * 10 = 3, divided by each wheel's radius, times 10.
        Assert.Equal(-60, Wheel("WheelBack").torque.z, 3);
        // The radii 0.5 and 0.4 that BuildCar gives the back and front wheels turn the drive of 3
        // into 60 and 75.
        Assert.Equal(-75, Wheel("WheelFront").torque.z, 3);
        Assert.True(Move.CarMoveRight);
        Assert.Equal(60, Script<ParticleAnimator>("Smoke").force.y, 3);
        // The label reads 36 for a velocity of 10, the factor 3.6 from metres per second to
        // kilometres per hour.
        Assert.True(Drawn("Label (100, 120, 3200, 1920) Current speed: 36 Km/h"));
        Run("axis Horizontal 1000", "frames 1");
        Assert.Equal(-2600, Wheel("WheelBack").torque.z, 3);
    }

    [Fact]
    public void HandbrakeHoldsTheWheelsUntilTheFirstDriveAndWhileTheLeftHalfOrSpaceIsHeld()
    {
        Program.Load("Game");
        Run("frames 2");
        Assert.True(Wheel("WheelBack").freezeRotation);
        Run("hold 1200 700", "frames 2");
        Assert.False(Wheel("WheelBack").freezeRotation);
        Run("hold 400 700", "frames 2");
        Assert.True(Wheel("WheelFront").freezeRotation);
        Run("release", "frames 2");
        Assert.False(Wheel("WheelFront").freezeRotation);
        Run("key Space down", "frames 1");
        Assert.True(Wheel("WheelBack").freezeRotation);
        Run("key Space up", "frames 1");
        Assert.False(Wheel("WheelBack").freezeRotation);
        Program.Load("Game");
        Run("axis Horizontal 1", "frames 2");
        Assert.False(Wheel("WheelBack").freezeRotation);
        Script<Gui>("Gui").TouchButtonsEnabledLocal = false;
        Run("frames 2");
        Assert.False(Wheel("WheelBack").freezeRotation);
    }

    [Fact]
    public void FlipSetsTheCarUprightWithItsHeadingAndReloadStartsTheLevelAgain()
    {
        Program.Load("Game");
        // Heading along x, rolled onto its side.
        Transform ensemble = GameObject.Find("Ensemble").transform;
        ensemble.rotation = new Quaternion(0.5F, 0.5F, 0.5F, 0.5F);
        // That rotation turns forward (0, 0, 1) into (1, 0, 0) and up (0, 1, 0) into (0, 0, 1);
        // after Z the car must keep forward along x with up back along y.
        Run("key Z down", "frames 1", "key Z up");
        Assert.Equal(0.2F, GameObject.Find("Car").transform.position.y, 4);
        Assert.Equal(1, ensemble.forward.x, 4);
        Assert.Equal(1, (ensemble.rotation * new Vector3(0, 1, 0)).y, 4);
        GameObject car = GameObject.Find("Car");
        Run("key R down", "frames 1", "key R up");
        Assert.NotSame(car, GameObject.Find("Car"));
        Assert.Equal("Game", Application.loadedLevelName);
        car = GameObject.Find("Car");
        Run("send Gui Reset", "frames 1");
        Assert.NotSame(car, GameObject.Find("Car"));
    }

    [Fact]
    public void EnginePitchFollowsDrivingAndTheSoundFollowsSoundFx()
    {
        Program.Load("Game");
        AudioSource engine = GameObject.Find("Engine").audio;
        Run("hold 1200 700", "frames 50");
        Assert.InRange(engine.pitch, 1.8F, 1.83F);
        Run("release", "frames 50");
        Assert.InRange(engine.pitch, 0.97F, 1);
        // A change of SoundFx takes effect within one frame: 0 stops the engine sound and 1 starts
        // it again.
        PlayerPrefs.SetInt("SoundFx", 0);
        Run("frames 1");
        Assert.False(engine.isPlaying);
        PlayerPrefs.SetInt("SoundFx", 1);
        Run("frames 1");
        Assert.True(engine.isPlaying);
    }

    [Fact]
    public void PauseStopsTimeAndItsButtonsResumeGoHomeOrRetry()
    {
        Program.Load("Game");
        // Taps are screen points: (1500, 120) pauses, and on the pause panel (1000, 550) resumes,
        // (800, 550) retries and (600, 550) goes home.
        Run("tap 1500 120", "frames 1");
        Assert.Equal(0, Time.timeScale);
        Run("frames 1");
        Assert.True(Drawn("DrawTexture (400, 180, 800, 600) Pause_bg"));
        Run("tap 1000 550", "frames 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Script<Game_GUI>("UI").pause_bool);
        Run("key Escape down", "frames 1", "key Escape up");
        Assert.Equal(0, Time.timeScale);
        GameObject car = GameObject.Find("Car");
        Run("tap 800 550", "frames 1");
        Assert.NotSame(car, GameObject.Find("Car"));
        Assert.Equal("Game", Application.loadedLevelName);
        // Program.Load keeps Time.timeScale, so the 1 after retry and home comes from the script
        // undoing the pause.
        Assert.Equal(1, Time.timeScale);
        Run("key Escape down", "frames 1", "key Escape up", "tap 600 550", "frames 1");
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HittingAnythingButFuelOrCoinsEndsTheRound()
    {
        Program.Load("Game");
        // No objects named Gass or Coins exist, so the hit command creates them; they carry only a
        // Transform, so only the name of the object hit differs from Rock.
        Run("hit Gass", "hit Coins", "frames 1");
        Assert.False(Script<Game_GUI>("UI").game_over);
        Run("hit Rock", "frames 1");
        Assert.True(Drawn("Label (400, 380, 800, 120) HighScore: 0"));
        Assert.True(Drawn("Label (400, 480, 800, 80) Score: 0"));
        Run("key Escape down", "frames 1");
        Assert.Equal("Main", Application.loadedLevelName);
    }

    [Fact]
    public void TheFirstGameOverShowsTheLoadedAdOnce()
    {
        Program.Load("Game");
        Run("hit Rock");
        // Splitting on the marker gives one more piece than it occurs, so 2 means one ad; output
        // grows through the test, so the second check shows the reload without fill showed none.
        Assert.Equal(2, output.ToString().Split("ad: interstitial").Length);
        AndroidJavaObject.fill = false;
        Program.Load("Game");
        Run("hit Rock");
        Assert.Equal(2, output.ToString().Split("ad: interstitial").Length);
    }

    [Fact]
    public void CoinsRaiseTheScoreAndTheHighScoreOnlyWhenBeaten()
    {
        // With a stored best of 2, two coins only tie it and it stays; the third raises it to 3.
        PlayerPrefs.SetInt("HighScore", 2);
        Program.Load("Game");
        Run("send UI CoinInc", "send UI CoinInc");
        Assert.Equal(2, Script<Game_GUI>("UI").Score_coin);
        Assert.Equal(2, PlayerPrefs.GetInt("HighScore", 0));
        Run("send UI CoinInc");
        Assert.Equal(3, PlayerPrefs.GetInt("HighScore", 0));
    }

    [Fact]
    public void FuelBarFillsOnGassFullAndHidesWhilePausedOrAfterGameOver()
    {
        Program.Load("Game");
        Run("frames 1");
        // The fuel bar starts 0 wide and a GassFull message fills it to the 600 pixels of its
        // background.
        Assert.True(Drawn("DrawTexture (500, 880, 0, 60) progressForground"));
        Run("send UI GassFull", "frames 1");
        Assert.True(Drawn("Label (200, 870, 600, 60) Gass"));
        Assert.True(Drawn("DrawTexture (500, 880, 600, 60) progressBackground"));
        Assert.True(Drawn("DrawTexture (500, 880, 600, 60) progressForground"));
        Run("key Escape down", "frames 1", "key Escape up", "frames 1");
        Assert.DoesNotContain(GUI.drawn, call => call.Contains("progress"));
        Run("tap 1000 550", "frames 1", "hit Rock", "frames 1");
        Assert.DoesNotContain(GUI.drawn, call => call.Contains("progress"));
    }

    [Fact]
    public void TouchButtonsNeedTheirTexturesAndStopWhileTheGameIsPaused()
    {
        Program.Load("Game");
        // With one texture missing, the Gui script logs an error, which LogError prefixes with
        // Error:, and the wheels get no drive.
        Script<Gui>("Gui").FlipBtnTexture = null;
        Run("hold 1200 700", "frames 2");
        Assert.Contains("Error: Please assign all button textures in the inspector!", output.ToString());
        Assert.Equal(0, Wheel("WheelBack").torque.z);
        Script<Gui>("Gui").FlipBtnTexture = new Texture();
        // GamePaused stops the drive and engages the handbrake although the hold is still down;
        // GameResume brings back the same −60 as a plain drive.
        Run("send Gui GamePaused", "frames 2");
        Assert.Equal(0, Wheel("WheelBack").torque.z);
        Assert.True(Wheel("WheelBack").freezeRotation);
        Run("send Gui GameResume", "frames 2");
        Assert.Equal(-60, Wheel("WheelBack").torque.z, 3);
        Assert.False(Wheel("WheelBack").freezeRotation);
    }

    [Fact]
    public void CameraStaysItsDistanceBehindTheCarAlongItsOwnForwardAxis()
    {
        Program.Load("Game");
        Transform camera = GameObject.Find("Camera").transform;
        // Turned to look along x.
        camera.rotation = new Quaternion(0, 0.70710678F, 0, 0.70710678F);
        GameObject.Find("Car").transform.position = new Vector3(3, 1, 0);
        Run("frames 1");
        // Car (3, 1, 0) minus the camera's forward (1, 0, 0) times distance 10 gives (−7, 1, 0).
        Assert.Equal(-7, camera.position.x, 4);
        Assert.Equal(1, camera.position.y, 4);
        Assert.Equal(0, camera.position.z, 4);
    }

    [Fact]
    public void MoveCarDrivesTheMenuCarAndRaisesItsEnginePitch()
    {
        Program.Load("Main");
        Run("frames 1");
        Assert.Equal(0, Wheel("WheelBack").torque.z);
        // The menu car stays still until MoveCar is sent, then reaches the same wheel torques as a
        // drive in Game.
        Run("send Car MoveCar", "frames 10");
        Assert.Equal(-60, Wheel("WheelBack").torque.z, 3);
        Assert.Equal(-75, Wheel("WheelFront").torque.z, 3);
        Assert.True(Move_main.CarMoveRight);
        Assert.InRange(GameObject.Find("Engine").audio.pitch, 1.19F, 1.21F);
    }

    [Fact]
    public void SoundButtonTurnsTheSoundOffAndOnAgain()
    {
        Program.Load("Main");
        AudioSource music = GameObject.Find("Sound").audio;
        Run("tap 80 850", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundFx", 1));
        Assert.Equal("MusicOff", Script<Sound_UI>("Sound").sound_Tex);
        Assert.False(music.isPlaying);
        Run("tap 80 850", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundFx", 1));
        Assert.Equal("MusicOn", Script<Sound_UI>("Sound").sound_Tex);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void PropsDrawItsTextureAtItsOwnSizeFromTheTopLeft()
    {
        Program.Load("Main");
        Run("frames 1");
        Assert.True(Drawn("DrawTexture (0, 0, 512, 256) car"));
    }
}
