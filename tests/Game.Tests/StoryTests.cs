using UnityEngine;
using Xunit;

/// <summary>J8: story triggers and events.</summary>
public class StoryTests
{
    static FadeManager fm;
    static PlayerController pc;
    static MissionManager missions;

    /// <summary>The game scene's GAMEMANAGER (with its cut scene list), the player, the mission panel.</summary>
    static void Scene(string language = "ENGLISH")
    {
        World.Reset();
        PlayerPrefs.SetString("Language", language);
        World.Make<LocalizationManager>("Localization");
        fm = World.GameManagerObject();
        TriggerControl cuts = fm.gameObject.AddComponent<TriggerControl>();
        cuts.Arrayobj = new GameObject[8];
        foreach (GameManager.CutSceneName name in System.Enum.GetValues(typeof(GameManager.CutSceneName)))
        {
            cuts.Arrayobj[(int)name] = World.Obj(name + "CutScene");
            cuts.Arrayobj[(int)name].SetActive(false);
        }
        pc = World.Player(new Vector3(0, 0, -20));
        fm.PlayerCtrl = pc;
        missions = World.MissionPanel(fm, language);
    }

    static TriggerControl Trigger(string name)
    {
        TriggerControl t = World.Trigger(name, Vector3.zero).gameObject.AddComponent<TriggerControl>();
        t.pc = pc;
        return t;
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
        fm.GetComponent<Inventory>().AddItem(28);

        World.Enter(pc, t);
        Assert.False(dynamic.isOpen);
        Assert.False(dynamic.isUnlocked);
        Assert.Equal(DynamicObject.type.Locked, dynamic.useType);
        Assert.True(door.GetComponent<Animation>().IsPlaying("MainDoor_close"));
        Assert.False(fm.GetComponent<Inventory>().CheckItemIDInventory(28));
        Assert.Equal("2.Mystery School", missions.MissionTitle.text);
        Assert.Equal(2, GameManager.instance.chapterName);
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
        Assert.False(library.activeSelf);
        Engine.Run(1.2f);
        Assert.True(library.activeSelf);
    }
}
