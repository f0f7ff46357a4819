using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

/// <summary>Ending and credits.</summary>
public class EndingTests
{
    [Fact]
    public void TheVideoFadesAt67SecondsAndTheEndingShowsAt70AndAHalf()
    {
        World.Reset();
        FadeManager fm = World.GameManagerObject();
        fm.PlayerCtrl = World.Player();
        LastEndingViDEO video = World.Make<VideoPlayer>("EndingVideo").gameObject.AddComponent<LastEndingViDEO>();
        video.EndingUI = World.Obj("EndingUI");
        video.EndingLevel = World.Obj("EndingLevel");
        video.EndingUI.SetActive(false);
        video.EndingLevel.SetActive(false);
        Engine.Step();

        Engine.Run(66.9f, 0.1f);
        Assert.Equal(1.5f, fm.FadeOutTime);
        Engine.Run(1, 0.1f);
        Assert.Equal(2, fm.FadeOutTime);
        Assert.True(fm.tempimg.color.a > 0.3f);
        Assert.False(video.EndingUI.activeSelf);
        Engine.Run(2.7f, 0.1f);
        Assert.True(video.EndingUI.activeSelf && video.EndingLevel.activeSelf);
        Assert.False(video.gameObject.activeSelf);
    }

    static FadeManager TextFade(GameObject go)
    {
        FadeManager fade = go.AddComponent<FadeManager>();
        fade.ft = FadeManager.FadeType.Text;
        fade.tt = FadeManager.TextType.TextMeshProUGUI;
        fade.temptxtmpugui = go.GetComponent<TextMeshProUGUI>();
        fade.lastenabled = false;
        return fade;
    }

    static T Column<T>(string name, string tag) where T : MonoBehaviour
    {
        TextMeshProUGUI text = World.Make<TextMeshProUGUI>(name);
        text.gameObject.AddComponent<CustomTag>().Tag = tag;
        TextFade(text.gameObject);
        return text.gameObject.AddComponent<T>();
    }

    [Fact]
    public void TheCreditColumnsRunInStepAndTheFireTitleReturnsToTheMenu()
    {
        World.Reset();
        FadeManager fm = World.GameManagerObject();
        EndingCreDit title = Column<EndingCreDit>("Titles", "Title");
        EndingCreDit names = Column<EndingCreDit>("Names", "Name");
        title.tag = "Fire";
        title.gameObject.AddComponent<TriggerControl>().fortriggergameobject = fm.gameObject;
        title.waitTime = names.waitTime = 4;
        title.FramePicture = World.Make<Animation>("Frames");
        title.FramePicture.AddClip(new AnimationClip("frames", 20), "frames");
        title.logotxt = World.Make<TextMeshProUGUI>("Logo");
        TextFade(title.logotxt.gameObject).FadeOutTime = 1;
        title.logotxt.color = new Color(1, 1, 1, 0);
        Image picture = World.Make<Image>("Picture");
        picture.color = new Color(1, 1, 1, 0);
        names.img = picture;
        picture.gameObject.AddComponent<FadeManager>().tempimg = picture;
        picture.GetComponent<FadeManager>().lastenabled = false;
        picture.GetComponent<FadeManager>().FadeOutTime = 1;
        Engine.Step();

        Engine.Run(5.6f, 0.1f);
        Assert.Equal("Game Design", title.GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("DO YUN HAN", names.GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(3, title.GetComponent<FadeManager>().FadeStopTime);
        Engine.Run(4, 0.1f);
        Assert.Equal("Programmer", title.GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("TAE HO YUN", names.GetComponent<TextMeshProUGUI>().text);
        Assert.True(title.FramePicture.isPlaying);
        Engine.Run(26, 0.1f);
        Assert.Equal("Sponsor", title.GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("TAE JUN KWON", names.GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(0, picture.color.a);
        Engine.Run(11.5f, 0.1f);
        Assert.True(title.logotxt.color.a > 0);
        Assert.True(picture.color.a > 0);
        Engine.Run(14, 0.1f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheKoreanCreditsAddTheirQAHeading()
    {
        World.Reset();
        World.GameManagerObject();
        EndKoreanCredit title = Column<EndKoreanCredit>("Titles", "Title");
        EndKoreanCredit names = Column<EndKoreanCredit>("Names", "Name");
        title.waitTime = names.waitTime = 4;
        Engine.Step();

        Engine.Run(5.6f, 0.1f);
        Assert.Equal("게임 기획", title.GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("한도윤", names.GetComponent<TextMeshProUGUI>().text);
        Engine.Run(24, 0.1f);
        Assert.Equal("QA", title.GetComponent<TextMeshProUGUI>().text);
        Assert.StartsWith("한가온", names.GetComponent<TextMeshProUGUI>().text);
    }

    static void Clear(int hour, int minute, float seconds)
    {
        World.Reset();
        FadeManager fm = World.GameManagerObject();
        Engine.Step();
        GameManager.instance.hour = hour;
        GameManager.instance.minute = minute;
        GameManager.instance.seconds = seconds;
        World.Make<SkipEnding>("Skip").gm = fm.GetComponent<HFPS_GameManager>();
        Engine.Step();
    }

    [Fact]
    public void AFasterOrFirstRunIsStoredAsBestAndEscSkipsToTheMenu()
    {
        Clear(1, 5, 7.4f);
        Assert.Equal(1, PlayerPrefs.GetInt("BestHour"));
        Assert.Equal(5, PlayerPrefs.GetInt("BestMinute"));
        string folder = Engine.DataFolder;
        Clear(1, 10, 0);
        Engine.DataFolder = folder;
        PlayerPrefs.SetInt("BestHour", 1);
        PlayerPrefs.SetInt("BestMinute", 5);
        World.Make<SkipEnding>("Skip").gm = Object.FindObjectOfType<HFPS_GameManager>();
        Engine.Step();
        Assert.Equal(5, PlayerPrefs.GetInt("BestMinute"));
        GameManager.instance.minute = 2;
        World.Make<SkipEnding>("Skip2").gm = Object.FindObjectOfType<HFPS_GameManager>();
        Engine.Step();
        Assert.Equal(2, PlayerPrefs.GetInt("BestMinute"));

        Engine.Press(KeyCode.Escape);
        Engine.Step();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    static string ClearText()
    {
        TextMeshProUGUI text = World.Make<TextMeshProUGUI>("ClearTime");
        text.gameObject.AddComponent<ClearTime>();
        Engine.Step();
        return text.text;
    }

    [Fact]
    public void TheMenuShowsTheBestTimeOnlyOnceTheGameWasCleared()
    {
        World.Reset();
        PlayerPrefs.SetInt("BestHour", 1);
        PlayerPrefs.SetInt("BestMinute", 5);
        PlayerPrefs.SetFloat("BestSeconds", 7.4f);
        Assert.Equal(" ", ClearText());
        PlayerPrefs.SetInt("Frame", 1);
        Assert.Equal("CLEAR 01'05''07'", ClearText());
        PlayerPrefs.SetInt("BestHour", 12);
        PlayerPrefs.SetInt("BestMinute", 34);
        Assert.Equal("CLEAR 12'34''07", ClearText());

        Transform frame = World.Make<SetFrame>("Frame").transform;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        Engine.Step();
        Assert.Equal(Quaternion.Euler(-136f, -90f, 180f), frame.rotation);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }
}
