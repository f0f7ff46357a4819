/*
 * Checks localization and mission titles. LanguageChanger reads its label text, loads the matching
 * file into LocalizationManager, stores the choice in PlayerPrefs and refreshes the localized
 * components. MissionManager shows numbered chapter titles and objectives looked up by text keys.
 * Labels reading ENGLISH and 한국어 each load a file; any other label loads nothing but still
 * refreshes from whatever is already loaded. The mission tests build the game scene in a given
 * language and take one step before asserting.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Language; missions and chapter titles.</summary>
public class LanguageTests
{
    /// <summary>
    /// Each call makes a new manager; tests use either the returned object or
    /// LocalizationManager.instance.
    /// </summary>
    static LocalizationManager Manager() => World.Make<LocalizationManager>("Localization");

    static Text Label(string text) => World.Label(text);

    [Fact]
    public void ChoosingALanguageLoadsItsFileStoresItAndRefreshesTheTexts()
    {
        World.Reset();
        Manager();
        Text label = Label("ENGLISH");
        LanguageChanger changer = World.Make<LanguageChanger>("Options");
        changer.LanguageSelect = label.gameObject;
        TextMeshProUGUI objective = World.Make<TextMeshProUGUI>("Objective");
        objective.gameObject.AddComponent<LocalizedText>().key = "HT001";
        ExamineItem paper = World.Make<ExamineItem>("Invitation");
        paper.gameObject.AddComponent<LocalizedExamine>().key = "Invitation";
        InventoryItem flashlight = World.Make<InventoryItem>("Flashlight");
        flashlight.gameObject.AddComponent<LocalizedInventory>().key = "Flashlight_Hint";
        InteractManager interact = World.Make<InteractManager>("Interact");
        interact.InteractUI = World.Make<TextMeshProUGUI>("InteractText");
        Engine.Step();

        // The ENGLISH label loads the English file, and this one call refreshes the objective, the
        // examine name, the inventory message and the interact prompt, then stores Language.
        changer.LanguageChange();
        Assert.Equal("Go to the school written on the invitation.", objective.text);
        Assert.Equal("You are invited.\nCome to the school at midnight.", paper.examineObjectName);
        Assert.Equal("A flashlight. Press F to turn it on.", flashlight.message);
        Assert.Equal("Use", interact.InteractUI.text);
        Assert.Equal("ENGLISH", PlayerPrefs.GetString("Language"));

        // Changing only the label text and calling again switches every component to the Korean
        // file and stores it.
        label.text = "한국어";
        changer.LanguageChange();
        Assert.Equal("초대장에 적힌 학교로 가자.", objective.text);
        Assert.Equal("손전등이다. F 키로 켤 수 있다.", flashlight.message);
        Assert.Equal("사용", interact.InteractUI.text);
        Assert.Equal("한국어", PlayerPrefs.GetString("Language"));
    }

    [Fact]
    public void AnotherLabelLoadsNothingButStillRefreshes()
    {
        World.Reset();
        LocalizationManager manager = Manager();
        LanguageChanger changer = World.Make<LanguageChanger>("Options");
        changer.LanguageSelect = Label("DEUTSCH").gameObject;
        TextMeshProUGUI objective = World.Make<TextMeshProUGUI>("Objective");
        objective.gameObject.AddComponent<LocalizedText>().key = "HT002";
        Engine.Step();
        // The English file is loaded directly. With the DEUTSCH label, the refresh still puts
        // HT002's English value over the stale text, but no Language key is stored.
        manager.LoadLocalizedText("localize_en.json");
        objective.text = "stale";

        changer.LanguageChange();
        Assert.Equal("Look around the school entrance.", objective.text);
        Assert.False(PlayerPrefs.HasKey("Language"));
    }

    [Fact]
    public void LocalizedTextWaitsForAFileAndInactiveTextsKeepTheirOldText()
    {
        World.Reset();
        LocalizationManager manager = Manager();
        TextMeshProUGUI shown = World.Make<TextMeshProUGUI>("Shown");
        shown.gameObject.AddComponent<LocalizedText>().key = "HT001";
        shown.text = "before";
        TextMeshProUGUI hidden = World.Make<TextMeshProUGUI>("Hidden");
        hidden.gameObject.AddComponent<LocalizedText>().key = "HT001";
        hidden.gameObject.SetActive(false);
        LanguageChanger changer = World.Make<LanguageChanger>("Options");
        changer.LanguageSelect = Label("ENGLISH").gameObject;
        // Before any file is loaded, an active LocalizedText keeps its existing text.
        Engine.Step();
        Assert.Equal("before", shown.text);

        // The inactive text stays empty after the change and takes the value only once enabled.
        changer.LanguageChange();
        Assert.Equal("", hidden.text);
        hidden.gameObject.SetActive(true);
        Assert.Equal("Go to the school written on the invitation.", hidden.text);
    }

    [Fact]
    public void ANewSceneLoadsTheStoredLanguageInAwakeAndFillsTheTips()
    {
        World.Reset();
        // The stored language is read on start-up with no changer involved, and LoadLocalize fills
        // TipsManager.Tips from it.
        PlayerPrefs.SetString("Language", "한국어");
        Manager();
        TipsManager tips = World.Make<TipsManager>("Tips");
        tips.gameObject.AddComponent<LoadLocalize>();
        Engine.Step();

        Assert.Equal("Shift를 누르면 달릴 수 있지만, 달리면 소리가 난다.", tips.Tips[0]);
        Assert.Equal("어떤 괴물은 소리를 듣는다. 눈에 띄지 않게 하자.", tips.Tips[4]);
    }

    [Fact]
    public void TheDatabaseGetsTitlesAndDescriptionsAndAnEmptyTitleStaysEmpty()
    {
        World.Reset();
        Manager();
        Engine.Step();
        LocalizationManager.instance.LoadLocalizedText("localize_ko.json");
        InventoryScriptable db = ScriptableObject.CreateInstance<InventoryScriptable>();
        db.ItemDatabase.Add(new InventoryScriptable.Item { Title = "Flashlight", Description = "old" });
        db.ItemDatabase.Add(new InventoryScriptable.Item { Title = "", Description = "old" });
        LocalizedDatabase localized = World.Make<LocalizedDatabase>("Database");
        localized.dataBase = db;

        // Each item's Title is the key for its localized title and description. An empty title
        // leaves both empty, so the old description is cleared.
        localized.changeDatabase();
        Assert.Equal("손전등", db.ItemDatabase[0].Title);
        Assert.Equal("배터리가 약한 작은 손전등.", db.ItemDatabase[0].Description);
        Assert.Equal("", db.ItemDatabase[1].Title);
        Assert.Equal("", db.ItemDatabase[1].Description);
    }

    [Fact]
    public void FlagFontAndMaterialFollowTheLabel()
    {
        World.Reset();
        // The flag follows the stored preference, ENGLISH, while the font and material follow the
        // Korean label, so the two can differ. After the label changes, font and material switch
        // on the next step.
        PlayerPrefs.SetString("Language", "ENGLISH");
        Text label = Label("한국어");
        Image flag = World.Make<Image>("Flag");
        ChangeImage change = flag.gameObject.AddComponent<ChangeImage>();
        change.English = new Sprite("en");
        change.Korea = new Sprite("ko");
        TextMeshProUGUI title = World.Make<TextMeshProUGUI>("Title");
        ChangeSDF sdf = title.gameObject.AddComponent<ChangeSDF>();
        sdf.text = label;
        sdf.Font_Kor = new TMP_FontAsset("kor");
        sdf.Font_Eng = new TMP_FontAsset("eng");
        SkinnedMeshRenderer paper = World.Make<SkinnedMeshRenderer>("Paper");
        MaterialSwitcher switcher = paper.gameObject.AddComponent<MaterialSwitcher>();
        switcher.Label = label;
        switcher.Eng = new Material("eng");
        switcher.Kor = new Material("kor");
        Engine.Step();

        Assert.Same(change.English, flag.sprite);
        Assert.Same(sdf.Font_Kor, title.font);
        Assert.Same(switcher.Kor, paper.sharedMaterial);
        label.text = "ENGLISH";
        Engine.Step();
        Assert.Same(sdf.Font_Eng, title.font);
        Assert.Same(switcher.Eng, paper.sharedMaterial);
    }

    static MissionManager Missions(string language)
    {
        MissionManager missions = World.GameScene(language);
        Engine.Step();
        return missions;
    }

    [Fact]
    public void TheGameSceneOpensWithTheInvitationTitleAndFadesAfterTheWait()
    {
        MissionManager missions = Missions("ENGLISH");
        // Timing example: a 1 s wait plus a 1 s fade puts the title alpha at or below 0 by 2.1 s.
        // Before that it starts at 1, with the title clip playing and chapterName 1.
        GameManager.instance.MissionFadeWaitTime = 1;
        GameManager.instance.MissionFadeTime = 1;
        Assert.Equal("1.INVITATION", missions.MissionTitle.text);
        Assert.Equal("Go to the school written on the invitation.", missions.MissionInfo.GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("title", missions.MissionSound.clip.name);
        Assert.True(missions.MissionSound.isPlaying);
        Assert.Equal(1, GameManager.instance.chapterName);
        Assert.Equal(1f, missions.MissionTitle.color.a);
        Engine.Run(2.1f);
        Assert.True(missions.MissionTitle.color.a <= 0);
    }

    [Fact]
    public void AShownKeyIsSkippedButHT521ShowsAgain()
    {
        MissionManager missions = Missions("ENGLISH");
        // HT001 was shown at opening, so calling it again leaves the title unchanged.
        missions.MissionText("2.Mystery School", false, "HT001", 1, 1);
        Assert.Equal("1.INVITATION", missions.MissionTitle.text);

        // HT521 is shown even when repeated: the second call wins and plays the objective clip.
        missions.MissionText("5.Breeding Ground", false, "HT521", 1, 1);
        missions.MissionText("6.Damp Subterranean Prison", false, "HT521", 1, 1);
        Assert.Equal("6.Damp Subterranean Prison", missions.MissionTitle.text);
        Assert.Equal("objective", missions.MissionSound.clip.name);

        // A repeated HT520 is skipped while the waterfall object is active, and shown once it is
        // inactive.
        missions.MissionText("5.Breeding Ground", false, "HT520", 1, 1);
        missions.MissionText("6.Damp Subterranean Prison", false, "HT520", 1, 1);
        Assert.Equal("5.Breeding Ground", missions.MissionTitle.text);
        missions.waterfall.SetActive(false);
        missions.MissionText("6.Damp Subterranean Prison", false, "HT520", 1, 1);
        Assert.Equal("6.Damp Subterranean Prison", missions.MissionTitle.text);
    }

    [Fact]
    public void KoreanOpensWithItsTitleAndMapsTheEnglishChapterNames()
    {
        MissionManager missions = Missions("한국어");
        Assert.Equal("1.초대", missions.MissionTitle.text);
        Assert.Equal("초대장에 적힌 학교로 가자.", missions.MissionInfo.GetComponent<TextMeshProUGUI>().text);
        // With the flag true, the English chapter name is shown as its Korean title.
        missions.MissionText("2.Mystery School", true, "HT002", 1, 1);
        Assert.Equal("2.수상한 학교", missions.MissionTitle.text);
    }

    [Fact]
    public void EnablingTheMissionPanelLoadsTheLanguageItsChangerShows()
    {
        MissionManager missions = Missions("ENGLISH");
        // Clearing the table and re-enabling the panel makes it load the language its changer
        // shows, so HT002 resolves again.
        LocalizationManager.instance.localizedText = null;
        missions.gameObject.SetActive(false);
        missions.gameObject.SetActive(true);
        Assert.Equal("Look around the school entrance.", LocalizationManager.instance.GetLocalizedValue("HT002"));
    }

    [Fact]
    public void MissionTriggersShowTheirObjectives()
    {
        MissionManager missions = Missions("ENGLISH");
        PlayerController pc = Object.FindObjectOfType<PlayerController>();
        // The player is moved 50 units away so that entering the trigger is a fresh entry.
        pc.transform.position = new Vector3(50, 0, 0);
        Collider trigger = World.Trigger("BreedingGround", Vector3.zero);
        MissionControl control = trigger.gameObject.AddComponent<MissionControl>();
        control.MissionScripts = missions;
        control.TextKeyValue = "HT402";
        Engine.Step();

        // HT402 shows chapter 5, and chapterName matches the number that leads the title, as 1
        // does for 1.INVITATION.
        World.Enter(pc, trigger);
        Assert.Equal("5.Breeding Ground", missions.MissionTitle.text);
        Assert.Equal("Find a way through the breeding ground.", missions.MissionInfo.GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(5, GameManager.instance.chapterName);
    }
}
