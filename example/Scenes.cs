/*
 * Builds the objects for the five scenes the game loads; Engine clears the previous scene's
 * objects before each build runs. Every scene starts with Hud's camera and audio. It then adds its
 * menu or level script and creates button objects named after that script's public fields, which
 * Set fills by reflection. Each button gets a BoxCollider and a DialogButton so that Engine.Click
 * reaches it, and OnClick runs an action when the button is released. The level adds three dinos
 * tagged Player, hidden pause, fail and success screens, a joystick, and a row of props whose
 * colliders report hits to one shared label.
 */
using System;
using UnityEngine;

/// <summary>
/// The five scenes the scripts load by name, in build order: the objects, components, tags and
/// inspector fields that the scripts look up, as Unity's scene files would hold them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each prop is also tagged with its name. Some names repeat (bus three times, Car and
    /// Container twice), so the row holds 20 objects but only 16 distinct tags.
    /// </summary>
    static readonly string[] Props =
    {
        "Tree", "MailBox", "LampPost", "Fence", "Car", "Barrier", "Barrel", "Container", "Pallet", "phonebooth",
        "SmallMailBox", "SmallLamp", "pump", "SignalLamp", "RestPlace", "bus", "bus", "Car", "Container", "bus",
    };

    public static void Register()
    {
        // Registration order is the build index: MainMenuScene is 0 and Level1 is 4, which is what
        // LoadLevel by number uses.
        Engine.AddScene("MainMenuScene", MainMenu);
        Engine.AddScene("DinoSelection", DinoChoice);
        Engine.AddScene("ModeSelection", ModeChoice);
        Engine.AddScene("LevelSelection", LevelChoice);
        Engine.AddScene("Level1", Level);
    }

    static void MainMenu()
    {
        Hud();
        MainMenuClickListeners menu = Make("Menu").AddComponent<MainMenuClickListeners>();
        // Each name must be a public field of the script; otherwise GetField gives null and Set
        // throws.
        Buttons(menu, null, "Sound", "Play", "RateUs");
        menu.Sound.AddComponent<SpriteRenderer>();
        menu.Pivot = Make("Pivot");
        menu.MainCamera = Make("MainCamera", null, new Vector3(0, 2, -10));
        GameObject canvas = Make("Canvas");
        canvas.AddComponent<AudioSource>();
        NewMainMenuScript newMenu = canvas.AddComponent<NewMainMenuScript>();
        newMenu.ButtonClickSound = new AudioClip { name = "click" };
        newMenu.LoadigScreen = Make("LoadingScreen");
        // The loading screen starts inactive, so Find and taps skip it until it is activated.
        newMenu.LoadigScreen.SetActive(false);
        OnClick(Button("PlayButton", canvas), newMenu.PlayButton);
        OnClick(Button("RateUsButton", canvas), newMenu.RateUs);
        OnClick(Button("MoreAppsButton", canvas), newMenu.MoreApps);
    }

    static void DinoChoice()
    {
        Hud();
        DinoSelection menu = Make("DinoMenu").AddComponent<DinoSelection>();
        Buttons(menu, null, "Back", "Select", "Forward", "Backward");
        Make("MainCamera", null, new Vector3(0, 2, -10));
        menu.CarFocusCube = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Places three cubes at x = -6, 0 and 6, turned -30, 0 and 30 degrees about y; for i =
            // 0 that is x = 0*6 - 6 = -6 and a yaw of -30.
            menu.CarFocusCube[i] = Make("FocusCube" + (i + 1), null, new Vector3(i * 6 - 6, 2, -5));
            menu.CarFocusCube[i].transform.Rotate(new Vector3(0, i * 30 - 30, 0));
        }
    }

    static void ModeChoice()
    {
        Hud();
        Buttons(Make("ModeMenu").AddComponent<FreeModeOrChallengeClickListeners>(), null, "FreeMode", "Challenge", "Back");
    }

    static void LevelChoice()
    {
        Hud();
        LevelClickListeners menu = Make("LevelMenu").AddComponent<LevelClickListeners>();
        GameObject dark = Make("DarkButtons");
        GameObject bright = Make("BrightButtons");
        for (int i = 1; i <= 10; i++)
        {
            // The Dark objects are plain children with no collider, so they can't be tapped; the
            // Level1 to Level10 buttons sit under BrightButtons.
            Make("Dark" + i, dark);
            Buttons(menu, bright, "Level" + i);
        }
        Buttons(menu, null, "Back");
    }

    static void Level()
    {
        Hud();
        GameObject level = Make("Level");
        MainScript main = level.AddComponent<MainScript>();
        FreeModeDinos freeModeDinos = level.AddComponent<FreeModeDinos>();
        for (int i = 1; i <= 3; i++)
        {
            GameObject dino = Make("Dino" + i);
            dino.tag = "Player";
            dino.AddComponent<Animation>();
            dino.AddComponent<CharacterController>();
            // Both scripts get the same three objects in their fields Dino1 to Dino3.
            Set(main, "Dino" + i, dino);
            Set(freeModeDinos, "Dino" + i, dino);
        }
        main.Buttons = Make("Buttons");
        GameObject pause = Button("Pause", main.Buttons);
        main.Bars = Make("Bars");
        main.TimeText = Text("Time", main.Bars);
        main.Score = Make("Score");
        main.ScoreText = Text("ScoreText", main.Score);
        main.TotalPoints = Text("TotalPoints", main.Score);
        main.Objective = Make("Objective");
        main.PointsText = Text("PointsText", main.Objective);
        OkButton ok = main.Objective.AddComponent<OkButton>();
        ok.Objective = main.Objective;
        Buttons(ok, main.Objective, "OKbutton");

        main.PauseScreen = Make("PauseScreen");
        PauseMenuButtons pauseMenu = main.PauseScreen.AddComponent<PauseMenuButtons>();
        pauseMenu.PauseObj = main.PauseScreen;
        pauseMenu.Buttons = main.Buttons;
        Buttons(pauseMenu, main.PauseScreen, "MainMenuButton", "NotNowButton", "Restart");
        // The Pause button only shows the pause screen; the screen's script was given the screen
        // itself and the Buttons group above.
        OnClick(pause, () => main.PauseScreen.SetActive(true));
        main.ObjFail = Make("ObjFail");
        Buttons(main.ObjFail.AddComponent<GameFailerClickListeners>(), main.ObjFail, "MainMenuButton", "RetryButton");
        main.ObjSuccess = Make("ObjSuccess");
        Buttons(main.ObjSuccess.AddComponent<GameCompletionClickListeners>(), main.ObjSuccess, "NextButton");
        // These screens are hidden only after their children are built. The children then fail
        // activeInHierarchy, so their buttons can't be tapped, and their scripts get no Awake
        // until the screen is shown, because Engine sends Awake only to active objects.
        main.PauseScreen.SetActive(false);
        main.ObjFail.SetActive(false);
        main.ObjSuccess.SetActive(false);

        // The joystick's square sits at the lower left, in viewport units, among the HUD's controls.
        GameObject stick = Make("JoyStick", main.Buttons, new Vector3(0.15f, 0.15f, 0));
        stick.AddComponent<GUITexture>();
        PlayerJoyStick touchStick = stick.AddComponent<PlayerJoyStick>();
        // The touch stick starts disabled, so Engine sends it no Start or Update until it is
        // enabled; the mouse stick runs from the first frame.
        touchStick.enabled = false;
        touchStick.playerSpeed = 2;
        stick.AddComponent<JoyStickEnableScript>();
        stick.AddComponent<PlayerJoyStickMouse>().playerSpeed = 2;

        TextMesh label = Text("HitLabel", null);
        GameObject props = Make("Props");
        for (int i = 0; i < Props.Length; i++)
        {
            // Props sit one unit apart along z, from 3 to 22, all at x = 0.
            GameObject prop = Make(Props[i], props, new Vector3(0, 0, 3 + i));
            prop.tag = Props[i];
            // A unit box against the dino controller's 0.5 radius counts as touching when both the
            // x gap and the z gap are at most 1.
            prop.AddComponent<BoxCollider>();
            prop.AddComponent<CollisionWithObjects>().Score = label;
        }
    }

    /// <summary>HudCamera, with the AudioSource and the AudioScript every screen looks up.</summary>
    static void Hud()
    {
        // Every scene builds its own HudCamera, since a load clears all objects.
        GameObject hud = Make("HudCamera");
        hud.AddComponent<AudioSource>();
        AudioScript audio = hud.AddComponent<AudioScript>();
        audio.BackgroundMusic = new AudioClip { name = "music" };
        audio.ButtonClickSound = new AudioClip { name = "click" };
        audio.EffectSounds = new AudioClip[4];
        for (int i = 0; i < 4; i++)
            audio.EffectSounds[i] = new AudioClip { name = "hit" + i };
    }

    static GameObject Make(string name, GameObject parent = null, Vector3 position = default)
    {
        GameObject gameObject = new GameObject(name);
        // Root objects get a null parent, and positions stay world values either way.
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.position = position;
        return gameObject;
    }

    static GameObject Button(string name, GameObject parent)
    {
        GameObject button = Make(name, parent);
        button.AddComponent<BoxCollider>();
        button.AddComponent<DialogButton>();
        return button;
    }

    /// <summary>A touch button for each of the script's fields, named after the field.</summary>
    static void Buttons(Component script, GameObject parent, params string[] fields)
    {
        foreach (string field in fields)
            Set(script, field, Button(field, parent));
    }

    /// <summary>
    /// Looks up public instance fields only. A wrong name throws NullReferenceException, and a
    /// field of another type makes SetValue throw.
    /// </summary>
    static void Set(Component script, string field, GameObject value) => script.GetType().GetField(field).SetValue(script, value);

    static TextMesh Text(string name, GameObject parent) => Make(name, parent).AddComponent<TextMesh>();

    /// <summary>A UI button's OnClick, set in the scene: it runs when the button is released.</summary>
    static void OnClick(GameObject button, Action click) => button.GetComponent<DialogButton>().TouchUp_Click_Event += sender => click();
}
