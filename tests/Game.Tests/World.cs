using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the few objects a test needs on the engine stand-in, joined as the scenes join them.</summary>
static class World
{
    /// <summary>A fresh engine, PlayerPrefs and saves in a new temporary folder.</summary>
    public static void Reset()
    {
        Engine.Reset();
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Engine.AddScene("MainMenu", () => { });
        Engine.AddScene("Loading", () => { });
        Engine.AddScene("GameScene", () => { });
    }

    public static T Make<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    public static GameObject Obj(string name, Vector3 position = default, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>GAMEMANAGER as the game scene has it: GameManager, FadeManager with its fade image, the kit's game manager and inventory.</summary>
    public static FadeManager GameManagerObject()
    {
        GameObject gm = Obj("GAMEMANAGER");
        gm.tag = "GameManager";
        gm.AddComponent<GameManager>();
        FadeManager fm = gm.AddComponent<FadeManager>();
        HFPS_GameManager hfps = gm.AddComponent<HFPS_GameManager>();
        hfps.inventoryScript = gm.AddComponent<Inventory>();
        hfps.DeadPanel = Obj("DeadPanel");
        hfps.DeadPanel.SetActive(false);
        hfps.SaveNotification = Obj("SaveNotification");
        hfps.SaveNotification.SetActive(false);
        fm.tempimg = Make<Image>("FadeImage");
        fm.FadeOutTime = 1.5f;
        fm.FadeInTime = 1;
        return fm;
    }

    /// <summary>The player with its kit controller, body collider, rigidbody and a trigger-ready box.</summary>
    public static PlayerController Player(Vector3 position = default)
    {
        GameObject p = Obj("Player", position);
        p.tag = "Player";
        p.AddComponent<BoxCollider>();
        p.AddComponent<Rigidbody>();
        return p.AddComponent<PlayerController>();
    }

    /// <summary>Moves the object into the trigger and runs a frame so the physics step sees it.</summary>
    public static void Enter(Component who, Component trigger)
    {
        who.transform.position = trigger.transform.position;
        Engine.Step();
    }

    public static void Leave(Component who, Vector3 away)
    {
        who.transform.position = away;
        Engine.Step();
    }

    public static Collider Trigger(string name, Vector3 position, Transform parent = null)
    {
        BoxCollider box = Make<BoxCollider>(name, parent);
        box.transform.localPosition = position;
        box.isTrigger = true;
        return box;
    }

    public static Text Label(string text)
    {
        Text label = Make<Text>("LanguageLabel");
        label.text = text;
        return label;
    }

    /// <summary>The game scene's core: the stored language, localization, GAMEMANAGER with the player it hands control back to, and the mission panel.</summary>
    public static MissionManager GameScene(string language, Vector3 playerAt = default)
    {
        Reset();
        PlayerPrefs.SetString("Language", language);
        Make<LocalizationManager>("Localization");
        FadeManager fm = GameManagerObject();
        fm.PlayerCtrl = Player(playerAt);
        return MissionPanel(fm, language);
    }

    /// <summary>The mission panel as the game scene holds it, with its LanguageChanger on the same object.</summary>
    public static MissionManager MissionPanel(FadeManager fm, string language)
    {
        GameObject panel = Obj("MissionPanel");
        panel.AddComponent<LanguageChanger>().LanguageSelect = Label(language).gameObject;
        MissionManager missions = panel.AddComponent<MissionManager>();
        missions.fm = fm;
        missions.MissionTitle = Make<TextMeshProUGUI>("MissionTitle", panel.transform);
        missions.MissionInfo = Make<TextMeshProUGUI>("MissionInfo", panel.transform).gameObject;
        missions.MissionInfo.AddComponent<LocalizeedMission>();
        missions.MissionSound = panel.AddComponent<AudioSource>();
        missions.MissionAudioClip = new[] { new AudioClip("objective", 1), new AudioClip("title", 2) };
        missions.waterfall = Obj("Waterfall");
        return missions;
    }
}
