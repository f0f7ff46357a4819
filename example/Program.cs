// The start: does the host's part that Unity would do. It builds the three scenes the game loads
// (MainMenu 0, Loading 1, GameScene 2) from the game's own classes, loads the main menu and runs the
// frames with scripted input, printing what happens on screen.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main drives the frames and reads results, while the builder methods below only create objects,
/// and only when Engine loads their scene at the end of a frame.
/// </summary>
static class Program
{
    /// <summary>
    /// These fields hold the components the scene builders create, so Main can call and read them
    /// after each load. A builder that runs again overwrites the fields it sets.
    /// </summary>
    static LanguageChanger menuLanguage;
    static ButtonScripts menuButtons;
    static TextMeshProUGUI loadingText, tipText;
    static Slider loadingBar;
    static MissionManager missions;
    static PlayerController player;
    static DynamicObject mainDoor;

    /// <summary>
    /// Returns 0 if the walk reaches chapter 2 and 1 otherwise, so the exit code tells whether the
    /// scripted run got through.
    /// </summary>
    static int Main()
    {
        // Registration order fixes the build indices. SceneManager.LoadScene(int) and
        // LoadSceneAsync(int) look a name up by its position in this list, so reordering these
        // lines changes which scene an index loads.
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Loading", Loading);
        Engine.AddScene("GameScene", GameScene);
        // LoadScene only records the name. The menu is built, and its components awoken, at the
        // end of the following Step, and their Start methods wait until the Step after that.
        SceneManager.LoadScene("MainMenu");
        Engine.Step();

        Say("1. Main menu");
        // Called directly on the menu's LanguageChanger before any menu Start has run. The next
        // line prints the language saved in PlayerPrefs and the five menu texts.
        menuLanguage.LanguageChange();
        Say("language: " + PlayerPrefs.GetString("Language") + ", menu: " + string.Join(" | ", Array.ConvertAll(menuButtons.Text, t => t.text)));
        menuButtons.OnClickNewGame();
        // With the default 0.02 s frames, Run(1) is 50 Steps, because the loop continues while t <
        // 0.99. The first of those Steps also runs every menu Start.
        Engine.Run(1);
        Say("new game, after 1 s: menu text alpha " + menuButtons.Text[0].color.a.ToString("F2") + ", isSecond " + GameManager.instance.isSecond);
        // Another 75 frames bring the time since the click to 2.5 s.
        Engine.Run(1.5f);
        Say("after 2.5 s: menu texts shown " + menuButtons.Text[0].enabled + ", isSecond " + GameManager.instance.isSecond);
        // EndOpenAnim is called by hand. A further 50 frames then let whatever it starts run
        // before the paper and the camera mover are checked.
        menuButtons.EndOpenAnim();
        Engine.Run(1);
        Say("opening ended: paper shown " + menuButtons.Text2.transform.parent.gameObject.activeSelf + ", paper alpha "
            + menuButtons.Text2.color.a.ToString("F2") + ", camera mover on " + menuButtons.cameraman.GetComponent<SWS.splineMove>().enabled);
        menuButtons.OnClickAccept();
        // A scene load requested inside OnClickAccept takes effect at the end of this Step, so the
        // next line already reports the new active scene.
        Engine.Step();

        Say("2. " + SceneManager.GetActiveScene().name + " scene");
        // Objects built at the end of the previous Step were only awoken. This Step runs their
        // Start methods before the tip and loading texts are read.
        Engine.Step();
        Say("tip: " + tipText.text + " / " + loadingText.text);
        // Waits at most 100 frames for the prompt, so a load that never finishes cannot hang the
        // run. The loop stops early once the text matches exactly.
        for (int i = 0; i < 100 && loadingText.text != "PRESS SPACE TO CONTINUE"; i++) Engine.Step();
        Say("bar " + loadingBar.value + ": " + loadingText.text);
        // Space is down for exactly one Step and released afterwards, so later frames in the game
        // scene do not see it held.
        Engine.Press(KeyCode.Space);
        Engine.Step();
        Engine.Release(KeyCode.Space);

        Say("3. " + SceneManager.GetActiveScene().name);
        // The game scene was built at the end of the Step above. This Step runs its Start methods
        // before the mission title, objective and sound are read.
        Engine.Step();
        Say("mission title: " + missions.MissionTitle.text + " / objective: " + missions.MissionInfo.GetComponent<TextMeshProUGUI>().text
            + " / sound: " + missions.MissionSound.clip.name);
        Say("walking to the school door");
        // With Vertical held at 1, the loop steps until chapterName becomes 2, at most 500 frames
        // (10 s at 0.02 s each). The trigger stands at z 10 and the door at z 12.
        Engine.SetAxis("Vertical", 1);
        for (int i = 0; i < 500 && GameManager.instance.chapterName != 2; i++) Engine.Step();
        // The axis is set back to 0 before the wait below, so the player no longer gets forward
        // input.
        Engine.SetAxis("Vertical", 0);
        Say("player at z " + player.transform.position.z.ToString("F1") + ": main door open " + mainDoor.isOpen + ", " + mainDoor.useType
            + "; mission title: " + missions.MissionTitle.text + " / objective: " + missions.MissionInfo.GetComponent<TextMeshProUGUI>().text);
        // 3 s is 150 frames. This equals MissionFadeWaitTime 2 plus MissionFadeTime 1, as set in
        // MainMenu.
        Engine.Run(3);
        Say("title alpha after the wait: " + missions.MissionTitle.color.a.ToString("F2"));
        return GameManager.instance.chapterName == 2 ? 0 : 1;
    }

    static void Say(string line) => Console.WriteLine("== " + line);

    /// <summary>
    /// Parenting with worldPositionStays false before setting localPosition makes y and z relative
    /// to the parent, and x is always 0. A null parent leaves the object at the root.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(0, y, z);
        return go;
    }

    /// <summary>
    /// Each call makes a new GameObject, so every component built this way sits on its own object.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    /// <summary>Sets a private [SerializeField] field, as the scene file would.</summary>
    static void Serialized(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Runs inside the scene load while the engine is in build mode. Components added here are not
    /// awoken until the builder returns, so every field set below is in place before their Awake.
    /// </summary>
    static void MainMenu()
    {
        GameObject gm = Obj("GameManager");
        GameManager game = gm.AddComponent<GameManager>();
        game.MissionFadeWaitTime = 2;
        game.MissionFadeTime = 1;
        gm.AddComponent<LocalizationManager>();
        LoadLanguage keep = gm.AddComponent<LoadLanguage>();

        Text label = Add<Text>("LanguageLabel");
        label.text = "ENGLISH";
        keep.text = label;
        menuLanguage = Add<LanguageChanger>("LanguageOption");
        menuLanguage.LanguageSelect = label.gameObject;

        menuButtons = Add<ButtonScripts>("MenuButtons");
        // The five keys fill Text[0] to Text[4]. ButtonScripts.Text must already be an array of at
        // least five elements, or the assignment throws IndexOutOfRangeException.
        string[] keys = { "MM_NewGame", "MM_LoadGame", "MM_Option", "MM_Exit", "MM_Credits" };
        for (int i = 0; i < 5; i++)
        {
            menuButtons.Text[i] = Add<TextMeshProUGUI>("MenuText" + i);
            menuButtons.Text[i].gameObject.AddComponent<LocalizedText>().key = keys[i];
        }
        GameObject paper = Obj("Paper");
        menuButtons.Text2 = Add<TextMeshProUGUI>("PaperText", paper.transform);
        // Because Paper is inactive, PaperText stays unawoken after the build until the paper is
        // activated. The check after EndOpenAnim reads exactly that through activeSelf.
        paper.SetActive(false);
        menuButtons.cameraman = Obj("CameraMan");
        // The camera mover is added disabled. Its Awake still runs at the build's end, but
        // OnEnable and Update wait until enabled is set true.
        menuButtons.cameraman.AddComponent<SWS.splineMove>().enabled = false;
        menuButtons.foranim = Obj("Opening");
        // The clip lengths set how long Animation.isPlaying stays true after Play: 10 s for
        // Opening and 2 s for Invitation.
        menuButtons.foranim.AddComponent<Animation>().AddClip(new AnimationClip("Opening", 10), "Opening");
        Animation invitation = Add<Animation>("Invitation");
        invitation.AddClip(new AnimationClip("Invitation", 2), "Invitation");
        invitation.gameObject.AddComponent<InvitationAnim>();
    }

    static void Loading()
    {
        GameObject screen = Obj("LoadingScreen");
        // The screen stays inactive while its fields are assigned and is reactivated at the end.
        // Within the build that reactivation does not wake ChangeSceneAsync, because it was born
        // in this frame, so it awakes in the Flush after the build.
        screen.SetActive(false);
        ChangeSceneAsync loader = screen.AddComponent<ChangeSceneAsync>();
        loadingBar = Add<Slider>("ProgressBar");
        loadingText = Add<TextMeshProUGUI>("LoadingText");
        tipText = Add<TextMeshProUGUI>("TipText");
        // Serialized sets private fields by name. A name that matches no field makes GetField
        // return null, and SetValue then throws NullReferenceException.
        Serialized(loader, "loadingProgbar", loadingBar);
        Serialized(loader, "loadingText", loadingText);
        Serialized(loader, "ToolTipText", tipText);
        Serialized(loader, "loadingImage", Add<Image>("TipImage"));
        // Each tip image sits on its own object with a sprite named tip1 to tip5, matching the
        // five tip strings below.
        loader.img = new ChangeSceneAsync.Img { img1 = Tip(1), img2 = Tip(2), img3 = Tip(3), img4 = Tip(4), img5 = Tip(5) };
        loader.tip = new ChangeSceneAsync.ToolTip
        {
            Tip1 = "Hold Shift to run.", Tip2 = "Press Ctrl to crouch.", Tip3 = "Press F for the flashlight.",
            Tip4 = "The phone saves the game.", Tip5 = "Some monsters can hear you."
        };
        screen.SetActive(true);
    }

    static Image Tip(int i)
    {
        Image image = Add<Image>("TipImage" + i);
        image.sprite = new Sprite("tip" + i);
        return image;
    }

    /// <summary>
    /// The GameManager and Player tags are set while building, before any Awake runs, so lookups by
    /// tag in those methods can already find these objects.
    /// </summary>
    static void GameScene()
    {
        GameObject gm = Obj("GAMEMANAGER");
        gm.tag = "GameManager";
        gm.AddComponent<GameManager>();
        FadeManager fade = gm.AddComponent<FadeManager>();
        HFPS_GameManager hfps = gm.AddComponent<HFPS_GameManager>();
        hfps.inventoryScript = gm.AddComponent<Inventory>();
        hfps.DeadPanel = Obj("DeadPanel");
        hfps.SaveNotification = Obj("SaveNotification");
        // The dead panel and the save notification start hidden, so their components stay unawoken
        // until something shows them.
        hfps.DeadPanel.SetActive(false);
        hfps.SaveNotification.SetActive(false);
        gm.AddComponent<TipsManager>();
        gm.AddComponent<LoadLocalize>();
        fade.tempimg = Add<Image>("FadeImage");
        fade.FadeOutTime = 1.5f;
        fade.FadeInTime = 1;
        fade.FloorOnes = new[] { Obj("FloorOneProps") };
        fade.func = FadeManager.function.Play;

        GameObject body = Obj("Player");
        body.tag = "Player";
        // The body gets a BoxCollider and a Rigidbody, giving it a collider that can meet
        // Trigger01's trigger collider as it walks forward.
        body.AddComponent<BoxCollider>();
        body.AddComponent<Rigidbody>();
        body.AddComponent<AudioSource>();
        player = body.AddComponent<PlayerController>();
        fade.PlayerCtrl = player;
        PlayCtrl ctrl = body.AddComponent<PlayCtrl>();
        ctrl.Player = body;
        // The MainCamera tag lets Camera.main return this camera, since Camera.main picks the
        // first enabled camera with that tag.
        ctrl.forplayer.view = Add<Camera>("MainCamera", body.transform);
        ctrl.forplayer.view.tag = "MainCamera";
        ctrl.forplayer.view.transform.localPosition = new Vector3(0, 1.6f, 0);
        ctrl.forplayer.UpCam = Obj("UpCam", body.transform, 1.6f);
        ctrl.forplayer.WalkCam = Obj("WalkCam", body.transform, 1.55f);
        ctrl.forplayer.RunCam = Obj("RunCam", body.transform, 1.45f);
        ctrl.forplayer.DownCam = Obj("DownCam", body.transform, 1.0f);
        ctrl.forplayer.CrouchWalkCam = Obj("CrouchWalkCam", body.transform, 0.95f);
        ctrl.forplayer.HandCollider = Add<BoxCollider>("HandCollider", body.transform).gameObject;
        ctrl.playerui.InventoryUI = Add<Canvas>("InventoryUI");
        ctrl.playerui.EscUI = Add<Canvas>("EscUI");
        ctrl.playerui.GraphicUI = Add<Canvas>("GraphicUI");
        ctrl.playerui.GamePlayUI = Add<Canvas>("GamePlayUI");
        ctrl.playerui.SoundUI = Add<Canvas>("SoundUI");
        InteractManager interact = Add<InteractManager>("InteractManager");
        interact.InteractUI = Add<TextMeshProUGUI>("InteractText");

        GameObject panel = Obj("MissionPanel");
        Text label = Add<Text>("LanguageLabel");
        // The label takes the language saved in PlayerPrefs during the menu step, so the panel's
        // LanguageChanger carries that choice into the game scene.
        label.text = PlayerPrefs.GetString("Language");
        panel.AddComponent<LanguageChanger>().LanguageSelect = label.gameObject;
        missions = panel.AddComponent<MissionManager>();
        missions.fm = fade;
        missions.MissionTitle = Add<TextMeshProUGUI>("MissionTitle", panel.transform);
        missions.MissionInfo = Add<TextMeshProUGUI>("MissionInfo", panel.transform).gameObject;
        missions.MissionInfo.AddComponent<LocalizeedMission>();
        missions.MissionSound = panel.AddComponent<AudioSource>();
        // The two clips last 1 s and 3 s. The sound name printed after the first game Step shows
        // which one MissionManager put on MissionSound.
        missions.MissionAudioClip = new[] { new AudioClip("objective", 1), new AudioClip("chapter title", 3) };
        missions.waterfall = Obj("Waterfall");

        // The door stands two units past the trigger and starts open with a 1 s close clip. The
        // walk checks isOpen and useType once chapter 2 is reached.
        GameObject door = Obj("MainDoor", null, 0, 12);
        door.AddComponent<Animation>().AddClip(new AnimationClip("MainDoor_close", 1), "MainDoor_close");
        door.AddComponent<AudioSource>();
        mainDoor = door.AddComponent<DynamicObject>();
        mainDoor.isOpen = true;
        GameObject trigger = Obj("Trigger01", null, 0, 10);
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        TriggerControl control = trigger.AddComponent<TriggerControl>();
        control.pc = player;
        control.fortriggergameobject = door;
        MissionControl mission = trigger.AddComponent<MissionControl>();
        mission.MissionScripts = missions;
        mission.TextKeyValue = "HT101";
    }
}
