/*
 * Checks the menu's saved settings, buttons and scene handling. Each test writes PlayerPrefs into
 * Host's temporary file, then calls Host.Load, which runs the menu's first frames, and then calls
 * M_Main's public methods as its UI buttons would. MusicOnOff and ControllerType are expected to
 * hold 1 or 2, and Progress counts unlocked levels up to the ten buttons. The engine and the prefs
 * file are shared by all tests, so each test does its own Load, and several delete the file first.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static M_Main Menu => Host.Get<M_Main>("Menu");
    static string Label => Host.Get<Text>("ChangeControllerText").text;
    static string MusicSprite => Host.Get<Image>("MusicOnOffButton").sprite?.name;

    static void StartWith(int music, int controller, int progress)
    {
        // Deleting the file keeps values left by earlier tests out of this start.
        File.Delete(PlayerPrefs.path);
        PlayerPrefs.SetInt("MusicOnOff", music);
        PlayerPrefs.SetInt("ControllerType", controller);
        PlayerPrefs.SetInt("Progress", progress);
        Host.Load(1);
    }

    [Fact]
    public void FirstStartSavesDefaultsAndUnlocksLevelOne()
    {
        File.Delete(PlayerPrefs.path);
        Host.Load(1);
        Assert.All(new[] { "MusicOnOff", "ControllerType", "Progress" }, key => Assert.Equal(1, PlayerPrefs.GetInt(key)));
        Assert.Equal("Swipe", Label);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("MusOn", MusicSprite);
        Assert.Equal(new[] { true, false, false, false, false, false, false, false, false, false }, Menu.Levels.Select(b => b.interactable));
    }

    [Fact]
    public void MusicOnOffFlipsAndTheNextStartRestoresIt()
    {
        StartWith(1, 1, 1);
        Menu.MusicOnOff();
        // Value 2 means music off, which gives volume 0 and the MusOff sprite.
        Assert.Equal((0f, "MusOff", 2), (AudioListener.volume, MusicSprite, PlayerPrefs.GetInt("MusicOnOff")));
        // Reloading reads the saved 2 back, so the setting survives a restart.
        Host.Load(1);
        Assert.Equal((0f, "MusOff"), (AudioListener.volume, MusicSprite));
        Menu.MusicOnOff();
        Assert.Equal((1f, "MusOn", 1), (AudioListener.volume, MusicSprite, PlayerPrefs.GetInt("MusicOnOff")));
    }

    [Fact]
    public void ControllerChangeFlipsTheLabelAndSavesIt()
    {
        StartWith(1, 1, 1);
        Menu.ControllerChange();
        Assert.Equal(("Buttons", 2), (Label, PlayerPrefs.GetInt("ControllerType")));
        Menu.ControllerChange();
        Assert.Equal(("Swipe", 1), (Label, PlayerPrefs.GetInt("ControllerType")));
    }

    [Fact]
    public void SavedValuesOtherThanOneAndTwoChangeNothing()
    {
        // The volume is set before the start so the test can see that music value 3 leaves it
        // untouched.
        AudioListener.volume = 0.5f;
        StartWith(3, 3, 1);
        Menu.MusicOnOff();
        Menu.ControllerChange();
        // A null sprite and an empty label show that neither setting was applied for value 3.
        Assert.Equal((0.5f, null, "", 3, 3), (AudioListener.volume, MusicSprite, Label, PlayerPrefs.GetInt("MusicOnOff"), PlayerPrefs.GetInt("ControllerType")));
    }

    [Theory]
    [InlineData(4, 4)]
    [InlineData(15, 10)]
    public void ProgressUnlocksThatManyLevels(int progress, int unlocked)
    {
        StartWith(1, 1, progress);
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i < unlocked), Menu.Levels.Select(b => b.interactable));
    }

    [Fact]
    public void CanvasOpenCloseSwapsAndMendsABadState()
    {
        Host.Load(1);
        Canvas main = Host.Get<Canvas>("MainCanvas"), levels = Host.Get<Canvas>("LCanvas");
        Menu.CanvasOpenClose();
        Assert.Equal((false, true), (main.enabled, levels.enabled));
        Menu.CanvasOpenClose();
        Assert.Equal((true, false), (main.enabled, levels.enabled));
        // With both canvases enabled, CanvasOpenClose logs a message and restores the main canvas
        // shown and the level canvas hidden.
        levels.enabled = true;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        Menu.CanvasOpenClose();
        System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Equal("Canvas error, Check how they are enabled.", log.ToString().Trim());
        Assert.Equal((true, false), (main.enabled, levels.enabled));
    }

    [Fact]
    public void EachOpenLevelLoadsItsBuildIndex()
    {
        for (int n = 1; n <= 10; n++)
        {
            Host.Load(1);
            // Each OpenLevel method is called by name. The extra frame performs the load, which
            // lands on build index n + 1.
            typeof(M_Main).GetMethod("OpenLevel" + n).Invoke(Menu, null);
            Engine.Frame();
            Assert.Equal(n + 1, SceneManager.GetActiveScene().buildIndex);
            Assert.NotNull(GameObject.Find("Summoner"));
        }
    }

    [Fact]
    public void TheRKeyReloadsTheMenu()
    {
        Host.Load(1);
        GameObject menu = GameObject.Find("Menu");
        Engine.Press(KeyCode.R);
        Engine.Run(2f / 60);
        // The old Menu object compares equal to null once destroyed, while a new one of the same
        // name exists.
        Assert.True(menu == null);
        Assert.NotNull(GameObject.Find("Menu"));
    }

    [Fact]
    public void TheTitleGoesUnderMpT1AndTheTurnerTurns()
    {
        Host.Load(1);
        Assert.Same(GameObject.Find("MpT1").transform, GameObject.Find("Title").transform.parent);
        // TurnerObject is built with no rotation, so the 270 about z comes from the menu's own
        // code.
        Assert.Equal("(0, 0, 270)", GameObject.Find("TurnerObject").transform.eulerAngles.ToString());
    }

    [Fact]
    public void OneMusicObjectPlaysAcrossScenes()
    {
        Host.Load(1);
        Host.Load(1);
        // Loading the menu twice and then a level must still leave exactly one Music object, and
        // that object keeps playing.
        Host.Load(2);
        Assert.True(Engine.objects.Single(o => o.name == "Music").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TheFpsCounterShowsTheFramesOfEachSecond()
    {
        Host.Load(1);
        // The 1.1 seconds run 66 frames. Once targetFrameRate is 60, the frame loop sleeps to keep
        // to real time, so this test takes about that long.
        Engine.Run(1.1f);
        Assert.Equal((0, 60), (QualitySettings.vSyncCount, Application.targetFrameRate));
        Assert.Equal("FPS: 61", Host.Get<Text>("FPS").text);
    }
}
