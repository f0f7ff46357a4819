/*
 * Drives the menu, pause, save-slot and loading-screen components through the World and Engine
 * helpers. World builds objects and Engine advances single frames (Step) or simulated seconds
 * (Run) and registers named scenes. Each fact starts from World.Reset, so GameManager.instance and
 * scene state come only from that fact's own setup. Menu() builds the shared main-menu rig, and
 * the other facts wire their own objects. The save fact keeps one GameManager alive across scene
 * loads so the values it carries between Menu2, Game2 and Loading can be read after each change.
 */
using System;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Main menu and intro, pause menu, save slots, loading screen.</summary>
public class MenuTests
{
    /// <summary>
    /// Builds the main-menu rig: a GameManager, five menu texts, a paper text whose parent starts
    /// inactive, a camera object with a disabled splineMove and an opening Animation. The final
    /// Step lets the new components run their first frame before any click. Calling it again resets
    /// the world and gives a fresh rig.
    /// </summary>
    static ButtonScripts Menu()
    {
        World.Reset();
        World.Make<GameManager>("GameManager");
        ButtonScripts menu = World.Make<ButtonScripts>("MenuButtons");
        for (int i = 0; i < 5; i++) menu.Text[i] = World.Make<TextMeshProUGUI>("MenuText" + i);
        GameObject paper = World.Obj("Paper");
        // The text is parented to Paper so the opening-end check can read the parent's active flag
        // rather than the text's own.
        menu.Text2 = World.Make<TextMeshProUGUI>("PaperText", paper.transform);
        paper.SetActive(false);
        menu.cameraman = World.Obj("CameraMan");
        menu.cameraman.AddComponent<SWS.splineMove>().enabled = false;
        menu.foranim = World.Make<Animation>("Opening").gameObject;
        Engine.Step();
        return menu;
    }

    [Fact]
    public void NewGameFadesTheMenuTextsThenTheOpeningEndShowsThePaperAndStartsTheCamera()
    {
        ButtonScripts menu = Menu();
        Animation invitation = World.Make<Animation>("Invitation");
        invitation.AddClip(new AnimationClip("Invitation", 5), "Invitation");
        // The 5-second clip is long enough to still be playing one frame after the click.
        invitation.gameObject.AddComponent<InvitationAnim>();
        Engine.Step();

        menu.OnClickNewGame();
        Engine.Step();
        // One frame into the fade, the first text's alpha must be 0.495, compared to three
        // decimals.
        Assert.Equal(0.495f, menu.Text[0].color.a, 3);
        Assert.True(invitation.isPlaying);
        // After one simulated second, isSecond must already be set while the last text is still
        // fading, below a quarter alpha.
        Engine.Run(1);
        Assert.True(GameManager.instance.isSecond);
        Assert.True(menu.Text[4].color.a < 0.25f);
        // At 2.2 seconds in total the fade is over: both end texts are disabled and isSecond has
        // been cleared again.
        Engine.Run(1.2f);
        Assert.False(menu.Text[0].enabled);
        Assert.False(menu.Text[4].enabled);
        Assert.False(GameManager.instance.isSecond);

        // EndOpenAnim is called directly. Within 0.2 seconds the paper must be active with its
        // text alpha between 0.04 and 0.06, the opening Animation disabled and the camera's spline
        // movement enabled.
        menu.EndOpenAnim();
        Engine.Run(0.2f);
        Assert.True(menu.Text2.transform.parent.gameObject.activeSelf);
        Assert.InRange(menu.Text2.color.a, 0.04f, 0.06f);
        Assert.False(menu.foranim.GetComponent<Animation>().enabled);
        Assert.True(menu.cameraman.GetComponent<SWS.splineMove>().enabled);
    }

    /// <summary>
    /// Each menu button must set GameManager.SetMainMenu to its own panel number. Accept must load
    /// the Loading scene and GoMainMenu must load MainMenu.
    /// </summary>
    [Fact]
    public void MenuButtonsSwitchPanelsAndScenes()
    {
        ButtonScripts menu = Menu();
        Engine.AddScene("Credits", () => { });
        Action[] buttons = { menu.OnClickLoadGame, menu.OnClickOption, menu.OnClickGraphic, menu.OnClickGamePlay, menu.OnClickSound, menu.OnClickGoback };
        // Paired by index with buttons: Load game 2, Option 3, Graphic 4, GamePlay 5, Sound 6, and
        // Go back returns to 1.
        int[] panels = { 2, 3, 4, 5, 6, 1 };
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i]();
            Assert.Equal(panels[i], GameManager.instance.SetMainMenu);
        }
        menu.OnClickAccept();
        // The scene change shows only after a frame, so Step runs before the active scene name is
        // read.
        Engine.Step();
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        // A fresh rig is built after the Loading scene change before GoMainMenu is tried.
        menu = Menu();
        menu.GoMainMenu();
        Engine.Step();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// PaperAnim keeps its own timeline on legacy UI Text. At 1.9 seconds after OnClickNewGame, the
    /// camera spline is already on while isSecond is still false. By 2.1 seconds isSecond is true,
    /// the first text is disabled and the paper text is still transparent. The paper text is
    /// visible by 7.6 seconds, and by 10.1 seconds isNewGame and isSecond are both false.
    /// </summary>
    [Fact]
    public void PaperAnimRunsItsOwnTimeline()
    {
        World.Reset();
        World.Make<GameManager>("GameManager");
        PaperAnim paper = World.Make<PaperAnim>("Paper");
        for (int i = 0; i < 5; i++) paper.Text[i] = World.Make<Text>("Text" + i);
        paper.Text2 = World.Make<Text>("PaperText");
        // Alpha starts at zero, so the later check that it rose above zero shows PaperAnim faded
        // it in.
        paper.Text2.color = new Color(1, 0, 0, 0);
        paper.cameraman = World.Make<SWS.splineMove>("CameraMan").gameObject;
        paper.cameraman.GetComponent<SWS.splineMove>().enabled = false;
        Engine.Step();

        paper.OnClickNewGame();
        Engine.Run(1.9f);
        Assert.False(GameManager.instance.isSecond);
        Assert.True(paper.cameraman.GetComponent<SWS.splineMove>().enabled);
        Engine.Run(0.2f);
        Assert.True(GameManager.instance.isSecond);
        Assert.False(paper.Text[0].enabled);
        Assert.Equal(0f, paper.Text2.color.a);
        Engine.Run(5.5f);
        Assert.True(paper.Text2.color.a > 0);
        Engine.Run(2.5f);
        Assert.False(GameManager.instance.isNewGame);
        Assert.False(GameManager.instance.isSecond);
    }

    /// <summary>
    /// AlphaCtrl must copy the parent Image's 0.3 alpha onto the label while keeping its green.
    /// UIColorChange sets white on enter and a dark red of 133/255 on exit. BtnSound.soundMgr(2)
    /// must load and play the second clip.
    /// </summary>
    [Fact]
    public void AlphaColourAndSoundHelpersFollowTheirInputs()
    {
        World.Reset();
        Image parent = World.Make<Image>("Button");
        parent.color = new Color(1, 1, 1, 0.3f);
        TextMeshProUGUI label = World.Make<TextMeshProUGUI>("Label", parent.transform);
        label.color = new Color(0, 1, 0, 1);
        label.gameObject.AddComponent<AlphaCtrl>();
        UIColorChange hover = label.gameObject.AddComponent<UIColorChange>();
        hover.text = label;
        BtnSound sound = World.Make<BtnSound>("Sound");
        sound.Sound = sound.gameObject.AddComponent<AudioSource>();
        sound.soundclip[0] = new AudioClip("enter", 1);
        sound.soundclip[1] = new AudioClip("exit", 1);
        Engine.Step();

        Assert.Equal(new Color(0, 1, 0, 0.3f), label.color);
        hover.ChangeEnter();
        Assert.Equal(Color.white, label.color);
        hover.ChangeExit();
        Assert.Equal(new Color(133 / 255f, 0, 0, 1), label.color);
        // soundMgr(2) must select soundclip[1], the exit clip. The following call with 3 must
        // leave that clip loaded.
        sound.soundMgr(2);
        Assert.Equal("exit", sound.Sound.clip.name);
        Assert.True(sound.Sound.isPlaying);
        sound.soundMgr(3);
        Assert.Equal("exit", sound.Sound.clip.name);
    }

    /// <summary>
    /// With isESC set first, each in-game button must leave exactly one of four GameManager panel
    /// flags true, and Continue must clear all of them. QuitMenu swaps between its pause and quit
    /// panels, and GoMenu must reach MainMenu within 0.1 seconds.
    /// </summary>
    [Fact]
    public void InGameButtonsLeaveExactlyOnePanelAndQuitMenuGoesToSceneZero()
    {
        World.Reset();
        World.GameManagerObject();
        ButtonScripts buttons = World.Make<ButtonScripts>("PauseButtons");
        Engine.Step();
        GameManager gm = GameManager.instance;
        // The open number in each step indexes this array: 0 is isESC, 1 isGraphic, 2 isControl
        // and 3 isLanguage. Graphic is reached twice, from Option and from Graphic.
        Func<bool>[] panels = { () => gm.isESC, () => gm.isGraphic, () => gm.isControl, () => gm.isLanguage };
        (Action click, int open)[] steps =
        {
            (buttons.OnClickOptionInGame, 1), (buttons.OnClickGamePlayInGame, 2), (buttons.OnClickSoundInGame, 3),
            (buttons.OnClickGraphicInGame, 1), (buttons.OnClickGoBackInGame, 0)
        };
        // isESC is raised first so the loop starts from a state where only the pause flag is on.
        gm.isESC = true;
        foreach (var step in steps)
        {
            step.click();
            // True is expected only at the step's open index, so any extra flag left on fails the
            // step.
            for (int i = 0; i < panels.Length; i++) Assert.Equal(i == step.open, panels[i]());
        }
        buttons.OnClickContinue();
        Assert.All(panels, p => Assert.False(p()));

        QuitMenu quit = World.Make<QuitMenu>("QuitMenu");
        quit.PausePanel = World.Obj("PausePanel");
        quit.QuitPanel = World.Obj("QuitPanel");
        quit.AcitveQuit();
        Assert.True(quit.QuitPanel.activeSelf);
        Assert.False(quit.PausePanel.activeSelf);
        quit.ActivePause();
        Assert.False(quit.QuitPanel.activeSelf);
        Assert.True(quit.PausePanel.activeSelf);
        quit.GoMenu();
        Engine.Run(0.1f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Follows one save slot through a round trip. Choosing empty slot 1 only logs no data and
    /// leaves isLoad false. Slot 2 then saves from Game2 into Save2.json under persistentDataPath
    /// once and clears isSave. Choosing slot 2 again sets isLoad, loads Loading and refills the
    /// GameManager. Entering Game2 moves the player, removes the flashlight pickup and restores the
    /// inventory sprites before isLoad is cleared.
    /// </summary>
    [Fact]
    public void TheGameSavesToTheChosenSlotAndLoadingItRestoresThePoseItemsAndKeys()
    {
        World.Reset();
        GameObject kept = World.Obj("GameManager");
        GameManager gm = kept.AddComponent<GameManager>();
        // DontDestroyOnLoad keeps this GameManager through Menu2, Game2 and Loading, so gm can be
        // read after every scene change.
        UnityEngine.Object.DontDestroyOnLoad(kept);
        ButtonScripts slots = null;
        Engine.AddScene("Menu2", () =>
        {
            slots = World.Make<ButtonScripts>("Slots");
            World.Make<Serializer>("Serializer");
        });
        PlayCtrl ctrl = null;
        GameObject flashlight = null;
        Engine.AddScene("Game2", () =>
        {
            World.GameManagerObject().gameObject.AddComponent<SaveGameHandler>();
            ctrl = World.Make<PlayCtrl>("Player");
            ctrl.Player = ctrl.gameObject;
            World.Make<Serializer>("Serializer").player = ctrl.gameObject;
            flashlight = World.Obj("FlashlightPickup");
            // The flashlight pickup is inventory item 0. Sprites 0 and 1 are the ones the restored
            // slots must show.
            ctrl.iteminventory.ItemList[0] = flashlight;
            ctrl.iteminventory.SpritelSlot[0] = new Sprite("flashlight");
            ctrl.iteminventory.SpritelSlot[1] = new Sprite("key");
            for (int i = 0; i < 8; i++)
            {
                ctrl.iteminventory.ImageSlot[i] = World.Make<Image>("Slot" + i);
                ctrl.iteminventory.UIitemSlot[i] = World.Make<Image>("Quick" + i);
            }
        });
        SceneManager.LoadScene("Menu2");
        Engine.Step();
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured around the click so the no-data message can be asserted. The
        // finally block puts the real writer back even if the click throws.
        Console.SetOut(log);
        try { slots.OnClickData1(); } finally { Console.SetOut(console); }
        Assert.Contains("no data", log.ToString());
        Assert.False(gm.isLoad);

        slots.OnClickData2();
        SceneManager.LoadScene("Game2");
        Engine.Step();
        Engine.Step();
        ctrl.transform.position = new Vector3(3, 0, 7);
        // Items 1 and 2, key 4 and position (3, 0, 7) are the values whose restoration is checked
        // after loading.
        gm.isItem.AddRange(new[] { 1, 2 });
        gm.KeyState.Add(4);
        UnityEngine.Object.FindObjectOfType<SaveGameHandler>().Save(true);
        Engine.Step();
        string file = Path.Combine(Application.persistentDataPath, "Save2.json");
        Assert.True(File.Exists(file));
        Assert.False(gm.isSave);
        // The write time is compared again after one more frame, requiring that Save(true) writes
        // the file once rather than on every frame.
        DateTime written = File.GetLastWriteTimeUtc(file);
        Engine.Step();
        Assert.Equal(written, File.GetLastWriteTimeUtc(file));

        // Clearing items and keys before reloading makes the later equality checks show the values
        // came from the file, not from the kept GameManager.
        gm.isItem.Clear();
        gm.KeyState.Clear();
        SceneManager.LoadScene("Menu2");
        Engine.Step();
        slots.OnClickData2();
        Assert.True(gm.isLoad);
        Engine.Step();
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { 1, 2 }, gm.isItem);
        Assert.Equal(new[] { 4 }, gm.KeyState);
        Assert.Equal(new Vector3(3, 0, 7), gm.PlayerPosition);

        SceneManager.LoadScene("Game2");
        Engine.Step();
        Engine.Step();
        Assert.Equal(new Vector3(3, 0, 7), ctrl.transform.position);
        // A destroyed Unity object compares equal to null. This check therefore requires the load
        // to destroy the flashlight pickup object.
        Assert.True(flashlight == null);
        Assert.Equal("flashlight", ctrl.iteminventory.ImageSlot[0].sprite.name);
        Assert.Equal("key", ctrl.iteminventory.UIitemSlot[1].sprite.name);
        Assert.False(gm.isLoad);
    }

    /// <summary>
    /// SetSavedGame stores chapter 3 and the slot name. On the following frames, the chapter text
    /// must follow the Language preference, switching to the matching title when the preference
    /// changes. LoadSaveName must hold Save1.
    /// </summary>
    [Fact]
    public void SavedGameShowsTheChapterInTheStoredLanguage()
    {
        World.Reset();
        SavedGame saved = World.Make<SavedGame>("Slot");
        saved.sceneName = World.Make<Text>("Scene");
        saved.dateTime = World.Make<Text>("Date");
        saved.chapterName = World.Make<Text>("Chapter");
        saved.SetSavedGame("Save1", "GameScene", "2026-12-13", "3");
        PlayerPrefs.SetString("Language", "ENGLISH");
        Engine.Step();
        Assert.Equal("3.Bloodstained Laboratory", saved.chapterName.text);
        PlayerPrefs.SetString("Language", "한국어");
        Engine.Step();
        Assert.Equal("3.피로 물든 연구실", saved.chapterName.text);
        Assert.Equal("Save1", PlayerPrefs.GetString("LoadSaveName"));
    }

    /// <summary>
    /// Sets a private instance field by reflection, for the loading screen's serialized fields. A
    /// misspelled name makes GetField return null, and the SetValue call then throws a
    /// NullReferenceException.
    /// </summary>
    static void Serialized(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// The screen starts inactive so every private field and tip image can be wired before its
    /// components wake. Once active, it must show LOADING... with one tip and its matching image.
    /// The bar must be at 0.3 after the first frame and at 1 three frames later, with the continue
    /// prompt. The scene must not change until Space is pressed again, and then it switches to
    /// GameScene.
    /// </summary>
    [Fact]
    public void TheLoadingScreenShowsATipFollowsTheProgressAndWaitsForSpace()
    {
        World.Reset();
        GameObject screen = World.Obj("LoadingScreen");
        screen.SetActive(false);
        ChangeSceneAsync loader = screen.AddComponent<ChangeSceneAsync>();
        Slider bar = World.Make<Slider>("Bar");
        TextMeshProUGUI text = World.Make<TextMeshProUGUI>("Text");
        TextMeshProUGUI tip = World.Make<TextMeshProUGUI>("Tip");
        Image image = World.Make<Image>("Image");
        Serialized(loader, "loadingProgbar", bar);
        Serialized(loader, "loadingText", text);
        Serialized(loader, "ToolTipText", tip);
        Serialized(loader, "loadingImage", image);
        Image[] images = new Image[5];
        // Each sprite is named like its tip text, so comparing the shown tip with the loading
        // image's sprite name checks they were picked together.
        for (int i = 0; i < 5; i++) (images[i] = World.Make<Image>("Tip" + i)).sprite = new Sprite("tip" + (i + 1));
        loader.img = new ChangeSceneAsync.Img { img1 = images[0], img2 = images[1], img3 = images[2], img4 = images[3], img5 = images[4] };
        loader.tip = new ChangeSceneAsync.ToolTip { Tip1 = "tip1", Tip2 = "tip2", Tip3 = "tip3", Tip4 = "tip4", Tip5 = "tip5" };
        screen.SetActive(true);
        Engine.Step();

        Assert.Equal("LOADING...", text.text);
        Assert.Equal(tip.text, image.sprite.name);
        // Space is pressed during the first progress frame. The later check that the scene is
        // still unchanged at full progress shows this early press does not end the wait.
        Engine.Press(KeyCode.Space);
        Engine.Step();
        Engine.Release(KeyCode.Space);
        Assert.Equal(0.3f, bar.value, 3);
        Engine.Step();
        Engine.Step();
        Engine.Step();
        Assert.Equal(1f, bar.value);
        Assert.Equal("PRESS SPACE TO CONTINUE", text.text);
        Assert.Equal("", SceneManager.GetActiveScene().name ?? "");
        Engine.Press(KeyCode.Space);
        Engine.Step();
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
    }
}
