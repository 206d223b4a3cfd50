/*
 * Builds each scene's objects by hand so the engine loop can run them, and sets the public fields
 * that the menu and level scripts read. Register maps build index 1 to Menu and indexes 2 to 11 to
 * Level; Engine calls the matching builder at the end of the frame in which a load was asked for.
 * The components added here wake on the next frame, so every field set in a builder is in place
 * before that component's Awake and Start. Both builders end by adding the FPS counter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built as the engine builds them from scene files: the objects, their components, and the
/// public fields set as the inspector would.
/// </summary>
public static class Scenes
{
    /// <summary>Where the remote config is served, e.g. http://127.0.0.1:8000; unset keeps the code's host.</summary>
    public const string ConfigSetting = "CONFIG_SERVER";

    public static void Register()
    {
        // Register has to run before the first LoadScene, because the frame loop looks up the
        // builder in Engine.scenes by build index.
        Engine.scenes[1] = Menu;
        // All ten level indexes share one builder. MenuTests expects OpenLevel1 to OpenLevel10 to
        // land on indexes 2 to 11.
        for (int i = 2; i <= 11; i++) Engine.scenes[i] = Level;
    }

    public static void Menu()
    {
        new GameObject("MainCanvas").AddComponent<Canvas>();
        // LCanvas starts hidden, so CanvasOpenClose's first call shows it and hides MainCanvas.
        new GameObject("LCanvas").AddComponent<Canvas>().enabled = false;
        new GameObject("ChangeControllerText").AddComponent<Text>();
        GameObject musicButton = new GameObject("MusicOnOffButton");
        musicButton.AddComponent<Image>();
        M_Main menu = new GameObject("Menu").AddComponent<M_Main>();
        // The music button carries both the Image, whose sprite the menu swaps, and the Button
        // handed to M_Main.
        menu.MusicOnOffButton = musicButton.AddComponent<Button>();
        menu.Levels = new Button[10];
        for (int i = 0; i < 10; i++) menu.Levels[i] = new GameObject("Level" + (i + 1)).AddComponent<Button>();
        // The sprites are blank objects, and only their names tell them apart when shown or
        // tested.
        menu.MusOn = new Sprite { name = "MusOn" };
        menu.MusOff = new Sprite { name = "MusOff" };
        new GameObject("MpT1");
        new GameObject("TurnerObject");
        new GameObject("Title").AddComponent<M_TitleAnimation>();
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<DontDestoyOnLoad>();
        ReadFromTxt config = new GameObject("Config").AddComponent<ReadFromTxt>();
        // If the variable is unset or empty, the URLs keep whatever ReadFromTxt gives them itself.
        string server = Environment.GetEnvironmentVariable(ConfigSetting);
        if (!string.IsNullOrEmpty(server))
        {
            string OnServer(string url) => server.TrimEnd('/') + new Uri(url).AbsolutePath;
            // These fields are rewritten while the builder runs, a frame before ReadFromTxt's
            // Awake and Start, so its downloads use the rewritten URLs.
            config.URLandroid = OnServer(config.URLandroid);
            config.URLios = OnServer(config.URLios);
            config.URLadsOn = OnServer(config.URLadsOn);
        }
        new GameObject("Ads").AddComponent<AdsController>();
        Fps();
    }

    /// <summary>The one layout of build indexes 2 to 11.</summary>
    public static void Level()
    {
        new GameObject("Summoner").AddComponent<Summoner>();
        // Cell (4, 2) means world x 4 and world z 2.
        new GameObject("Player").AddComponent<PlayerController>().Pos = new Vector2(4, 2);
        GameObject camera = new GameObject("MainCamera");
        camera.AddComponent<Camera>();
        // This is the camera's home, and LevelTests expects it to return to (2.2, 10.5, -6) turned
        // (50, 0, 0).
        camera.transform.position = new Vector3(2.2f, 10.5f, -6);
        camera.transform.eulerAngles = new Vector3(50, 0, 0);
        new GameObject("CameraTurnerObject");
        new GameObject("BackGround").transform.position = new Vector3(4, -5, 10);
        new GameObject("TurnButton").AddComponent<CameraTurnAround>();
        for (int i = 0; i < 4; i++)
        {
            GameObject platform = new GameObject("Platform" + (i + 1));
            // The four platforms are built at x 2 to 5, y 0 and z 2, scaled 0.8 in x and z.
            // LevelTests finds them at y -40 after the first frames and back at y 0 with scale 1
            // later.
            platform.transform.position = new Vector3(i + 2, 0, 2);
            platform.transform.localScale = new Vector3(0.8f, 1, 0.8f);
            platform.AddComponent<Platform>();
        }
        AppearController appear = new GameObject("Switch").AddComponent<AppearController>();
        // APP and APPPlaces are paired by index, with each place's x and y being its block's world
        // x and z.
        appear.APP = new List<GameObject> { Block("Block1", 3.7f, 1.2f), Block("Block2", 5, 3) };
        appear.APPPlaces = new List<Vector2> { new Vector2(3.7f, 1.2f), new Vector2(5, 3) };
        Fps();
    }

    /// <summary>A block 40 below its place at y 2.</summary>
    static GameObject Block(string name, float x, float z)
    {
        GameObject block = new GameObject(name);
        block.transform.position = new Vector3(x, -38, z);
        return block;
    }

    static void Fps()
    {
        GameObject fps = new GameObject("FPS");
        // FPSCounter writes into the Text on its own object.
        fps.AddComponent<FPSCounter>().TheFPSText = fps.AddComponent<Text>();
    }
}
