/*
 * Exercises story triggers, cut scenes and scripted events in a scene built by Scene.
 * World.GameScene returns the mission manager, and the fade manager and player controller are read
 * from it into static fields that the helper methods and tests share. Scene also adds a
 * TriggerControl to the fade manager's object whose Arrayobj holds one inactive camera object per
 * CutSceneName, indexed by the enum value, so a test checks a cut scene by that slot's activeSelf.
 * Each test fills a trigger's fortriggergameobject slots, steps once, enters it with World.Enter,
 * then asserts on GameManager.instance, the inventory, the mission title and object states, using
 * Engine.Run to get past fades and timed steps.
 */
using System.IO;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Story triggers and events.</summary>
public class StoryTests
{
    /// <summary>
    /// Set by every Scene call; Trigger reads pc, so Scene has to run before any trigger is made.
    /// </summary>
    static FadeManager fm;
    static PlayerController pc;
    static MissionManager missions;

    /// <summary>The game scene's GAMEMANAGER (with its cut scene list), the player, the mission panel.</summary>
    static void Scene(string language = "ENGLISH")
    {
        // The player starts at (0,0,-20), the same point the tests use with World.Leave to step
        // out of a trigger.
        missions = World.GameScene(language, new Vector3(0, 0, -20));
        fm = missions.fm;
        pc = fm.PlayerCtrl;
        TriggerControl cuts = fm.gameObject.AddComponent<TriggerControl>();
        // Eight slots, each filled at the index given by a CutSceneName value cast to int.
        cuts.Arrayobj = new GameObject[8];
        foreach (GameManager.CutSceneName name in System.Enum.GetValues(typeof(GameManager.CutSceneName)))
        {
            cuts.Arrayobj[(int)name] = World.Obj(name + "CutScene");
            // Cut scene cameras start inactive, so an activeSelf of true can only come from the
            // cut scene being shown.
            cuts.Arrayobj[(int)name].SetActive(false);
        }
    }

    /// <summary>
    /// Triggers sit along the x axis, so a test with several triggers spaces them apart with x and
    /// the player enters them one at a time.
    /// </summary>
    static TriggerControl Trigger(string name, float x = 0)
    {
        TriggerControl t = World.Trigger(name, new Vector3(x, 0, 0)).gameObject.AddComponent<TriggerControl>();
        t.pc = pc;
        return t;
    }

    static PlayerStateUI StateUI()
    {
        PlayerStateUI ui = World.Make<PlayerStateUI>("StateUI");
        ui.Warning = World.Make<Image>("Warning");
        ui.Ear = World.Make<Image>("Ear");
        ui.Eye = World.Make<Image>("Eye");
        return ui;
    }

    /// <summary>The floor-2 monster with the sound sources that TriggerControl fades.</summary>
    static GameObject Monster()
    {
        // The monster carries its own AudioSource plus a child trigger whose two slots hold the
        // scream and step sources; the floor test expects these volumes to reach zero or below.
        GameObject monster = World.Make<AudioSource>("Selrelia").gameObject;
        TriggerControl inner = World.Make<TriggerControl>("hor_mon_1.1", monster.transform);
        inner.gameObject.AddComponent<AudioSource>();
        inner.fortriggergameobject = World.Make<AudioSource>("Scream").gameObject;
        inner.fortriggergameobject2 = World.Make<AudioSource>("Steps").gameObject;
        return monster;
    }

    [Fact]
    public void Trigger01LocksTheMainDoorTakesItem28AndShowsChapterTwo()
    {
        Scene();
        TriggerControl t = Trigger("Trigger01");
        GameObject door = World.Obj("MainDoor");
        door.AddComponent<Animation>().AddClip(new AnimationClip("MainDoor_close", 1), "MainDoor_close");
        door.AddComponent<AudioSource>();
        DynamicObject dynamic = door.AddComponent<DynamicObject>();
        dynamic.isOpen = true;
        t.fortriggergameobject = door;
        t.gameObject.AddComponent<MissionControl>().MissionScripts = missions;
        t.GetComponent<MissionControl>().TextKeyValue = "HT101";
        Engine.Step();
        // The item is in the inventory before entry so the test can see the trigger remove it.
        fm.GetComponent<Inventory>().AddItem(28);

        World.Enter(pc, t);
        Assert.False(dynamic.isOpen);
        Assert.False(dynamic.isUnlocked);
        Assert.Equal(DynamicObject.type.Locked, dynamic.useType);
        Assert.True(door.GetComponent<Animation>().IsPlaying("MainDoor_close"));
        Assert.False(fm.GetComponent<Inventory>().CheckItemIDInventory(28));
        Assert.Equal("2.Mystery School", missions.MissionTitle.text);
        Assert.Equal(2, GameManager.instance.chapterName);
        // isUsed is expected to be set once the trigger has run.
        Assert.True(t.isUsed);
    }

    [Fact]
    public void Trigger09QueuesTheLibraryCutSceneAndShowsItsCameraAfterTheFade()
    {
        Scene();
        TriggerControl t = Trigger("Trigger09");
        t.fortriggergameobject = World.Obj("Hall");
        t.fortriggergameobject2 = pc.gameObject;
        pc.gameObject.AddComponent<MouseLook>();
        t.fortriggergameobject4 = World.Make<AudioSource>("Whisper").gameObject;
        t.fortriggergameobject5 = World.Obj("Flashlight");
        t.Arrayobj[0] = World.Make<AudioSource>("Bell").gameObject;
        Engine.Step();

        World.Enter(pc, t);
        Assert.True(GameManager.instance.isTrigger[7]);
        Assert.Equal(GameManager.CutSceneName.Library, GameManager.instance.csn);
        Assert.False(pc.enabled);
        Assert.False(pc.GetComponent<MouseLook>().LookStart);
        GameObject library = fm.GetComponent<TriggerControl>().Arrayobj[(int)GameManager.CutSceneName.Library];
        // Right after entry the library camera is still off; it comes on only after the fade,
        // checked after 1.2 seconds.
        Assert.False(library.activeSelf);
        Engine.Run(1.2f);
        Assert.True(library.activeSelf);
    }

    [Fact]
    public void FloorTriggersMoveFloorStateOnlyFromTheirSourceFloorWithAFade()
    {
        Scene();
        fm.GYM = World.Obj("GYM");
        fm.Floor3F = World.Obj("3F");
        fm.GYM.SetActive(false);
        GameObject monster = Monster();
        PlayerStateUI ui = StateUI();
        GameObject sensor = World.Obj("ObjectActiveSensor");
        sensor.AddComponent<ObjectActive>();
        string[] names = { "Trigger07", "Trigger08", "Trigger20", "Trigger21", "Trigger18", "Trigger19" };
        TriggerControl[] t = new TriggerControl[6];
        for (int i = 0; i < 6; i++)
        {
            t[i] = Trigger(names[i], 10 * (i + 1));
            t[i].fortriggergameobject = World.Obj(names[i] + "A");
            t[i].fortriggergameobject2 = World.Obj(names[i] + "B");
            t[i].fortriggergameobject3 = monster;
            t[i].fortriggergameobject4 = ui.gameObject;
            // Only the last two triggers, Trigger18 and Trigger19, get the ObjectActive sensor in
            // slot 5; the others get the state UI again.
            t[i].fortriggergameobject5 = i >= 4 ? sensor : ui.gameObject;
        }
        // Only Trigger07 carries a MissionControl, and the closing title assertion depends on it.
        t[0].gameObject.AddComponent<MissionControl>().MissionScripts = missions;
        Engine.Step();

        // walk holds trigger indexes and floors the floor expected after each entry: Trigger08
        // gives 1, Trigger07 gives 2, Trigger20 gives 3, Trigger18 from 3 leaves 3, Trigger21
        // gives 2, Trigger18 from 2 gives 4, Trigger19 gives 2, and Trigger08 gives 1.
        int[] walk = { 1, 0, 2, 4, 3, 4, 5, 1 };
        int[] floors = { 1, 2, 3, 3, 2, 4, 2, 1 };
        for (int i = 0; i < walk.Length; i++)
        {
            // Leaving first makes each entry a fresh one, even when the same trigger is entered
            // twice.
            World.Leave(pc, new Vector3(0, 0, -20));
            World.Enter(pc, t[walk[i]]);
            Assert.Equal(floors[i], GameManager.instance.FloorState);
            // The fade and the disabled player are checked only when the floor actually changed
            // from the previous step.
            if (i > 0 && floors[i] != floors[i - 1])
            {
                Assert.Equal(FadeManager.funcname.TrickLoading, fm.func_n);
                Assert.False(pc.enabled);
            }
            // 1.1 seconds is enough for the player to be enabled again, and this is checked after
            // every step, changed floor or not.
            Engine.Run(1.1f);
            Assert.True(pc.enabled);
            // Reaching floor 4 is expected to turn the inactive GYM object on.
            if (floors[i] == 4) Assert.True(fm.GYM.activeSelf);
        }
        Assert.Equal("3. Bloodstained Laboratory", missions.MissionTitle.text);
        Assert.False(sensor.GetComponent<ObjectActive>().enabled == false);
        // Both the monster's own source and the inner scream source are expected to be faded to
        // zero or below by the end of the walk.
        Assert.True(monster.GetComponent<AudioSource>().volume <= 0);
        Assert.True(monster.transform.Find("hor_mon_1.1").GetComponent<TriggerControl>().fortriggergameobject.GetComponent<AudioSource>().volume <= 0);
    }

    [Fact]
    public void CutSceneTriggersQueueTheirCameraByName()
    {
        Scene();
        TriggerControl gym = Trigger("Trigger14", 10);
        gym.fortriggergameobject2 = pc.gameObject;
        TriggerControl exit = Trigger("Trigger32", 20);
        TriggerControl prison = Trigger("Trigger35", 30);
        Engine.Step();
        GameObject[] cameras = fm.GetComponent<TriggerControl>().Arrayobj;

        World.Enter(pc, gym);
        Assert.Equal(GameManager.CutSceneName.Gym, GameManager.instance.csn);
        // Three seconds is long enough for the queued gym camera to come on.
        Engine.Run(3);
        Assert.True(cameras[(int)GameManager.CutSceneName.Gym].activeSelf);

        World.Enter(pc, exit);
        Engine.Run(3);
        // With USBCount left at its start value, the exit trigger does not bring up the Exit
        // camera.
        Assert.False(cameras[(int)GameManager.CutSceneName.Exit].activeSelf);
        // With USBCount set to 3, leaving and entering again shows the Exit camera.
        GameManager.instance.USBCount = 3;
        World.Leave(pc, new Vector3(0, 0, -20));
        World.Enter(pc, exit);
        Engine.Run(3);
        Assert.True(cameras[(int)GameManager.CutSceneName.Exit].activeSelf);

        World.Enter(pc, prison);
        Assert.True(GameManager.instance.MinHoStart);
        Engine.Run(3);
        Assert.True(cameras[(int)GameManager.CutSceneName.PrisonOut].activeSelf);
    }

    [Fact]
    public void Trigger50PlacesAndDoublesTheDollOnlyWithItem31()
    {
        Scene();
        TriggerControl t = Trigger("Trigger50");
        t.fortriggergameobject = World.Make<Animator>("Doll").gameObject;
        t.fortriggergameobject2 = World.Obj("DollPlace", new Vector3(5, 1, 5));
        Engine.Step();

        World.Enter(pc, t);
        // Without item 31 the doll keeps unit scale.
        Assert.Equal(Vector3.one, t.fortriggergameobject.transform.localScale);
        World.Leave(pc, new Vector3(0, 0, -20));
        fm.GetComponent<Inventory>().AddItem(31);
        // With item 31, the trigger is entered twice before the test expects the doll in state 2,
        // moved to DollPlace and scaled to 2.
        World.Enter(pc, t);
        World.Leave(pc, new Vector3(0, 0, -20));
        World.Enter(pc, t);
        Assert.Equal(2, GameManager.instance.dollStart);
        Assert.Equal(2, t.fortriggergameobject.GetComponent<Animator>().GetInteger("dollState"));
        Assert.Equal(new Vector3(5, 1, 5), t.fortriggergameobject.transform.position);
        Assert.Equal(new Vector3(2, 2, 2), t.fortriggergameobject.transform.localScale);
    }

    [Fact]
    public void Trigger52LocksTheXRoomRunsTheFlickerThenMovesThePlayerAndUnlocks()
    {
        Scene();
        Camera cam = World.Make<Camera>("MainCamera");
        cam.tag = "MainCamera";
        cam.gameObject.AddComponent<Blur>().enabled = false;
        TriggerControl t = Trigger("Trigger52");
        t.gameObject.AddComponent<AudioSource>();
        GameObject door = World.Obj("TapeDoor");
        door.AddComponent<Animation>().AddClip(new AnimationClip("tapedoor_close", 1), "tapedoor_close");
        DynamicObject dynamic = door.AddComponent<DynamicObject>();
        dynamic.isOpen = true;
        t.fortriggergameobject = door;
        t.fortriggergameobject3 = World.Obj("XRoomAfter");
        t.fortriggergameobject3.SetActive(false);
        t.fortriggergameobject4 = World.Obj("XRoomBefore");
        t.fortriggergameobject5 = World.Obj("Portal");
        // 31 marker objects at x = 100 + i; the first 29 start inactive and the last two stay
        // active.
        t.Arrayobj = new GameObject[31];
        for (int i = 0; i < 31; i++)
        {
            t.Arrayobj[i] = World.Obj("X" + i, new Vector3(100 + i, 0, 0));
            t.Arrayobj[i].AddComponent<AudioSource>();
            if (i < 29) t.Arrayobj[i].SetActive(false);
        }
        Engine.Step();

        World.Enter(pc, t);
        Assert.False(dynamic.isOpen);
        Assert.Equal(DynamicObject.type.Locked, dynamic.useType);
        // Entry is expected to set the player's HP to 20, start the X room and turn on the camera
        // blur.
        Assert.Equal(20, pc.HP);
        Assert.True(GameManager.instance.isXRoomStart);
        Assert.True(cam.GetComponent<Blur>().enabled);
        // After 5 seconds the third marker is on but the twenty-first is not.
        Engine.Run(5);
        Assert.True(t.Arrayobj[2].activeSelf);
        Assert.False(t.Arrayobj[20].activeSelf);
        // After 23 seconds in total, markers up to the twenty-first are on, the twenty-eighth is
        // still off, and the room has switched.
        Engine.Run(18);
        Assert.True(t.Arrayobj[20].activeSelf);
        Assert.False(t.Arrayobj[27].activeSelf);
        Assert.True(t.fortriggergameobject3.activeSelf);
        Assert.False(t.fortriggergameobject4.activeSelf);
        // The player is expected to stand at the thirtieth marker, at (129,0,0).
        Assert.Equal(t.Arrayobj[29].transform.position, pc.transform.position);
        Assert.Equal(DynamicObject.type.Normal, dynamic.useType);
        Assert.True(dynamic.isUnlocked);
        // After a further 5.1 seconds the blur is expected to be off again.
        Engine.Run(5.1f);
        Assert.False(cam.GetComponent<Blur>().enabled);
    }

    [Fact]
    public void GameClearQueuesTheEndingCamera()
    {
        Scene();
        TriggerControl endings = fm.GetComponent<TriggerControl>();
        endings.fortriggergameobject = World.Obj("PlayerCamera");
        endings.fortriggergameobject2 = World.Make<AudioListener>("Listener").gameObject;
        TriggerControl t = Trigger("GameClear");
        t.Arrayobj = new GameObject[7];
        // Slots 1 and 2 hold cameras, and the test expects the one in slot 1 to be disabled on
        // entry; the other slots are plain objects.
        for (int i = 0; i < 7; i++) t.Arrayobj[i] = i == 1 || i == 2 ? World.Make<Camera>("Cam" + i).gameObject : World.Obj("End" + i);
        t.fortriggergameobject = World.Obj("EndingA");
        t.fortriggergameobject2 = World.Obj("EndingB");
        t.fortriggergameobject4 = World.Obj("EndingC");
        WaterCheck water = World.Make<WaterCheck>("Water");
        water.RedOxygenGageBar = World.Obj("RedBar");
        water.MainCam = World.Make<CameraBloodEffect>("BloodCam");
        t.fortriggergameobject5 = water.gameObject;
        // Three seconds pass before entry, so the scene has started and settled.
        Engine.Run(3);

        World.Enter(pc, t);
        Assert.Equal(GameManager.CutSceneName.GameClear, GameManager.instance.csn);
        Assert.Equal(100, RenderSettings.fogEndDistance);
        Assert.False(water.gameObject.activeSelf);
        Assert.False(t.Arrayobj[1].GetComponent<Camera>().enabled);
        // At 9 seconds the ending camera is still off; by 11 seconds it is on, with the player
        // camera off and its listener disabled.
        Engine.Run(9);
        Assert.False(endings.Arrayobj[(int)GameManager.CutSceneName.GameClear].activeSelf);
        Engine.Run(2);
        Assert.True(endings.Arrayobj[(int)GameManager.CutSceneName.GameClear].activeSelf);
        Assert.False(endings.fortriggergameobject.activeSelf);
        Assert.False(endings.fortriggergameobject2.GetComponent<AudioListener>().enabled);
    }

    [Fact]
    public void StaysAndExitsSwitchTheGymFlagTheChasersAndThePrisonFloors()
    {
        Scene();
        SelreliaAI selrelia = World.Make<SelreliaAI>("Selrelia");
        selrelia.enabled = false;
        // The chase trigger is expected to copy this 12 into Dist.TraceDetectDistance, and the
        // Evan trigger to reset it to 0.
        selrelia.tempDetectDistance = 12;
        EvanAI[] evans = { World.Make<EvanAI>("Evan1"), World.Make<EvanAI>("Evan2") };
        // Both chasers start with EvanBool and isNav set, so the assertions see the triggers
        // clearing them rather than values that were never set.
        foreach (EvanAI e in evans) { e.enabled = false; e.EvanBool = true; e.isNav = true; }
        TriggerControl gymIn = Trigger("Trigger16", 10), gymOut = Trigger("Trigger17", 20);
        TriggerControl chase = Trigger("Trigger22", 30), evan = Trigger("Trigger23", 40);
        TriggerControl water1 = Trigger("Trigger82", 50), water2 = Trigger("Trigger83", 60);
        chase.fortriggergameobject = selrelia.gameObject;
        chase.fortriggergameobject2 = evans[0].gameObject;
        chase.fortriggergameobject3 = evans[1].gameObject;
        evan.fortriggergameobject = evans[0].gameObject;
        Engine.Step();

        World.Enter(pc, gymIn);
        Assert.True(GameManager.instance.GymOnPlayer);
        World.Enter(pc, gymOut);
        Assert.False(GameManager.instance.GymOnPlayer);
        World.Enter(pc, chase);
        Engine.Step();
        Assert.True(selrelia.SelreliaBool);
        Assert.Equal(12, selrelia.Dist.TraceDetectDistance);
        // Entering the chase trigger clears both flags on the second chaser.
        Assert.False(evans[1].EvanBool || evans[1].isNav);
        World.Enter(pc, evan);
        Assert.False(selrelia.SelreliaBool);
        Assert.Equal(0, selrelia.Dist.TraceDetectDistance);
        Engine.Step();
        Assert.True(evans[0].EvanBool);
        World.Enter(pc, water1);
        Assert.False(evans[0].EvanBool);
        // The first water trigger gives floor 7 and the second gives 6; leaving the second gives
        // 5.
        Assert.Equal(7, GameManager.instance.FloorState);
        World.Enter(pc, water2);
        Assert.Equal(6, GameManager.instance.FloorState);
        World.Leave(pc, new Vector3(0, 0, -20));
        Assert.Equal(5, GameManager.instance.FloorState);
    }

    [Fact]
    public void DramaticsEventsDoWhatTheyName()
    {
        Scene();
        GameObject cut = World.Obj("CutScene");
        Dramatics drama = cut.AddComponent<Dramatics>();
        TriggerControl t = cut.AddComponent<TriggerControl>();
        t.pc = pc;
        t.fortriggergameobject2 = World.Obj("Thomas");
        t.fortriggergameobject3 = World.Make<Light>("Lamp").gameObject;
        t.fortriggergameobject4 = World.Obj("Blood");
        t.fortriggergameobject5 = World.Obj("Door");
        t.fortriggergameobject4.SetActive(false);
        t.fortriggergameobject5.SetActive(false);
        t.Arrayobj[2] = World.Make<AudioSource>("EndSong").gameObject;
        t.Arrayobj[2].GetComponent<AudioSource>().clip = new AudioClip("EndSong", 60);
        cut.AddComponent<MissionControl>().MissionScripts = missions;
        drama.fortriggergameobject = World.Obj("Corpse");
        drama.fortriggergameobject2 = pc.gameObject;
        Engine.Step();

        pc.enabled = false;
        // DestroyCheck(4) is expected to hide the object in slot 2 and enable the player again.
        drama.DestroyCheck(4);
        Assert.False(t.fortriggergameobject2.activeSelf);
        Assert.True(pc.enabled);
        drama.MissionStart();
        Assert.Equal("6.Damp Subterranean Prison", missions.MissionTitle.text);
        // StartAudio(2) is expected to set the Frame pref to 1 and play the clip on the source in
        // Arrayobj[2].
        drama.StartAudio(2);
        Assert.Equal(1, PlayerPrefs.GetInt("Frame"));
        Assert.True(t.Arrayobj[2].GetComponent<AudioSource>().isPlaying);
        drama.DestroyCheck(3);
        Assert.False(t.fortriggergameobject3.GetComponent<Light>().enabled);
        Assert.True(t.fortriggergameobject4.activeSelf && t.fortriggergameobject5.activeSelf);
        // Unity's Destroy takes effect at the end of the frame, and its == treats a destroyed
        // object as null, so cut disappears only after the next step.
        Assert.True(cut != null);
        Engine.Step();
        Assert.True(cut == null);
    }

    [Fact]
    public void TheFirstDestroyCheckShowsTheLaboratoryObjectiveAndRemovesTheScene()
    {
        Scene();
        GameObject cut = World.Obj("CutScene");
        Dramatics drama = cut.AddComponent<Dramatics>();
        cut.AddComponent<MissionControl>().MissionScripts = missions;
        cut.GetComponent<MissionControl>().TextKeyValue = "HT002";
        drama.fortriggergameobject = World.Obj("Corpse");
        drama.fortriggergameobject2 = pc.gameObject;
        Engine.Step();
        pc.enabled = false;

        // DestroyCheck(1) is expected to enable the player, set the laboratory title and destroy
        // both the corpse and the cut scene object.
        drama.DestroyCheck(1);
        Engine.Step();
        Assert.True(pc.enabled);
        Assert.Equal("3. Bloodstained Laboratory", missions.MissionTitle.text);
        Assert.True(drama.fortriggergameobject == null);
        Assert.True(cut == null);
    }

    [Fact]
    public void ExitDramaticSlowsTimeAndItsFadeTakesThePlayerToThePrison()
    {
        Scene();
        fm.gameObject.AddComponent<SaveGameHandler>();
        World.Make<Autosave>("Autosave");
        GameObject cut = World.Obj("ExitCutScene");
        ExitDramatic exit = cut.AddComponent<ExitDramatic>();
        exit.DramaCam = World.Make<CameraBloodEffect>("DramaCam");
        exit.MotionBlur = exit.DramaCam.gameObject.AddComponent<Blur>();
        exit.MotionBlur.enabled = false;
        exit.ExitAudio = World.Make<AudioSource>("ExitAudio");
        exit.ScreamAudio = World.Make<AudioSource>("Scream");
        exit.HeadAudio = World.Make<AudioSource>("Head");
        exit.fm = fm;
        exit.pc = pc;
        exit.School = World.Obj("School");
        exit.Prison = World.Obj("Prison");
        exit.Prison.SetActive(false);
        MissionControl prisonMission = exit.Prison.AddComponent<MissionControl>();
        prisonMission.MissionScripts = missions;
        prisonMission.TextKeyValue = "HT521";
        exit.PrisonPos = World.Obj("PrisonPos", new Vector3(0, -30, 0)).transform;
        exit.inven = fm.GetComponent<Inventory>();
        exit.PrisonWater = World.Obj("PrisonWater");
        exit.PrisonWater.SetActive(false);
        Engine.Step();

        // Without a CustomTag on the cut scene, SetAllValue leaves timeScale at 1; once the tag is
        // added, 0.5 slows time, turns on the blur and sets blood and pitch.
        exit.SetAllValue(0.5f);
        Assert.Equal(1f, Time.timeScale);
        cut.AddComponent<CustomTag>();
        exit.SetAllValue(0.5f);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(exit.MotionBlur.enabled);
        Assert.Equal(0.5f, exit.DramaCam.bloodAmount);
        Assert.Equal(0.25f, exit.ScreamAudio.pitch);
        // timeScale is global, so it is put back to 1 before the timed fade below.
        Time.timeScale = 1;

        exit.inven.AddItem(3);
        // invenRemove is expected to take item 3 and set FloorState to 5.
        exit.invenRemove();
        Assert.False(exit.inven.CheckItemIDInventory(3));
        Assert.Equal(5, GameManager.instance.FloorState);
        GameManager.instance.USBCount = 2;
        exit.FadeCall();
        Assert.False(pc.enabled);
        // After 15.2 seconds the fade has moved the player to PrisonPos, reset USBCount, set
        // chapter 6 and written the save file.
        Engine.Run(15.2f);
        Assert.False(cut.activeSelf);
        Assert.False(exit.School.activeSelf);
        Assert.True(exit.Prison.activeSelf);
        Assert.Equal(new Vector3(0, -30, 0), pc.transform.position);
        Assert.Equal(0, GameManager.instance.USBCount);
        Assert.Equal(6, GameManager.instance.chapterName);
        Assert.Equal("6.Damp Subterranean Prison", missions.MissionTitle.text);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "SaveGame.sav")));
        // The player is enabled again only after one more second.
        Engine.Run(1);
        Assert.True(pc.enabled);
    }

    [Fact]
    public void FunctionsSetHealthStartTheDollAndOpenTheBackpack()
    {
        Scene();
        Functions door = World.Make<Functions>("MainDoor");
        door.pc = pc;
        Functions doll = World.Make<Functions>("Doll");
        doll.pc = pc;
        TriggerControl dollTrigger = doll.gameObject.AddComponent<TriggerControl>();
        doll.gameObject.AddComponent<Animator>().SetInteger("dollState", 3);
        FollowPlayer follower = World.Make<FollowPlayer>("Follower");
        follower.enabled = false;
        dollTrigger.fortriggergameobject = follower.gameObject;
        dollTrigger.fortriggergameobject2 = World.Make<Outline>("Backpack").gameObject;
        dollTrigger.fortriggergameobject2.GetComponent<Outline>().enabled = false;
        dollTrigger.fortriggergameobject2.AddComponent<BoxCollider>().enabled = false;
        for (int i = 0; i < 4; i++) doll.audioClips[i] = new AudioClip("clip" + i, 1);
        Engine.Step();

        GameManager.instance.USBCount = 1;
        // The same call with 40 leaves HP at 100 on the MainDoor object but sets it to 40 on the
        // Doll object, while USBCount is 1.
        door.pcSet(40);
        Assert.Equal(100, pc.HP);
        doll.pcSet(40);
        Assert.Equal(40, pc.HP);
        doll.dollStart();
        Assert.True(follower.DollStart);
        doll.BagPackStart();
        Assert.True(dollTrigger.fortriggergameobject2.GetComponent<Outline>().enabled);
        Assert.True(dollTrigger.fortriggergameobject2.GetComponent<BoxCollider>().enabled);
        // AudioArrayPlay is expected to play one of the four clips; the assertion only checks that
        // the name starts with clip.
        doll.AudioArrayPlay();
        Assert.StartsWith("clip", doll.audioSource.clip.name);
        Assert.True(doll.audioSource.isPlaying);
    }

    [Fact]
    public void SavedObjectsAreRestoredAfterTheirWait()
    {
        Scene();
        Engine.Step();
        GameManager.instance.FloorState = 5;
        GameManager.instance.TapeCount = 2;
        GameManager.instance.dollStart = 2;
        fm.GetComponent<Inventory>().AddItem(50);
        // Makes a SaveObjectActive with the given at value.
        SaveObjectActive Saved(string name, SaveObjectActive.ActiveType at)
        {
            SaveObjectActive s = World.Make<SaveObjectActive>(name);
            s.at = at;
            return s;
        }
        SaveObjectActive prison = Saved("Prison", SaveObjectActive.ActiveType.Prison);
        prison.gameObject.AddComponent<AudioSource>().clip = new AudioClip("drip", 5);
        prison.GetComponent<AudioSource>().playOnAwake = false;
        SaveObjectActive tape = Saved("TapeDoor", SaveObjectActive.ActiveType.TapeDoor);
        tape.gameObject.AddComponent<DynamicObject>().enabled = false;
        SaveObjectActive dolly = Saved("Dolly", SaveObjectActive.ActiveType.Dolly);
        dolly.gameObject.AddComponent<Animator>();
        SaveObjectActive usb = Saved("USB", SaveObjectActive.ActiveType.USB);
        usb.gameObject.AddComponent<MeshRenderer>().enabled = false;
        usb.gameObject.AddComponent<InventoryItem>().InventoryID = 40;
        SaveObjectActive clothes = Saved("SullyClothes", SaveObjectActive.ActiveType.SullyClothes);
        clothes.gameObject.AddComponent<TriggerControl>().fortriggergameobject = World.Make<BoxCollider>("Clothes").gameObject;
        clothes.GetComponent<TriggerControl>().fortriggergameobject.GetComponent<BoxCollider>().enabled = false;
        SaveObjectActive early = Saved("EarlyPrison", SaveObjectActive.ActiveType.Prison);
        // Every other saved object keeps its default WaitTime; this one waits 10 seconds.
        early.WaitTime = 10;
        Engine.Step();

        // The prison sound is still silent at 2.9 seconds and playing by 3.1, so the default wait
        // falls between the two.
        Engine.Run(2.9f);
        Assert.False(prison.GetComponent<AudioSource>().isPlaying);
        Engine.Run(0.2f);
        Assert.True(prison.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("DynamicObject", tape.tag);
        // The tape door is expected to get the DynamicObject tag, layer 10 and an enabled
        // DynamicObject.
        Assert.Equal(10, tape.gameObject.layer);
        Assert.True(tape.GetComponent<DynamicObject>().enabled);
        Assert.Equal(1, dolly.GetComponent<Animator>().GetInteger("dollState"));
        Assert.True(fm.GetComponent<Inventory>().CheckItemIDInventory(40));
        // USB restore is expected to add item 40 to the inventory and raise USBCount to 1.
        Assert.Equal(1, GameManager.instance.USBCount);
        Assert.True(clothes.GetComponent<TriggerControl>().fortriggergameobject.GetComponent<BoxCollider>().enabled);
        // Two seconds later the doll state moves from 1 to 2.
        Engine.Run(2);
        Assert.Equal(2, dolly.GetComponent<Animator>().GetInteger("dollState"));
        // FloorState drops to 1 before the 10-second wait ends, and the late prison object is then
        // expected to be inactive.
        GameManager.instance.FloorState = 1;
        Engine.Run(5);
        Assert.False(early.gameObject.activeSelf);
    }
}
