/*
 * Shows one saved game's entry: SetSavedGame fills the scene and date labels and stores the save,
 * scene and chapter strings, then Update rewrites the chapter label every frame from that chapter
 * and the language preference.
 */
using UnityEngine;
using UnityEngine.UI;

public class SavedGame : MonoBehaviour
{
    public Text sceneName;
    public Text dateTime;
    public Text chapterName;
    [HideInInspector] public string save;
    [HideInInspector] public string scene;
    [HideInInspector] public string chapter;

    public void SetSavedGame(string SaveName, string SceneName, string DateTime, string Chapter)
    {
        sceneName.text = SceneName;
        dateTime.text = DateTime;
        scene = SceneName;
        save = SaveName;
        chapter = Chapter;
        // Every call overwrites this shared key, so the entry set last wins.
        PlayerPrefs.SetString("LoadSaveName", SaveName);
    }
    private void Update()
    {
        // Any value but exactly ENGLISH, including an unset key, selects the second title set.
        if (PlayerPrefs.GetString("Language") == "ENGLISH")
        {
            // Any chapter outside 1 to 5, including null before SetSavedGame runs, shows the
            // chapter 6 title.
            if (chapter == "1") { chapterName.text = "1.INVITATION"; }
            else if (chapter == "2") { chapterName.text = "2.Mystery School"; }
            else if (chapter == "3") { chapterName.text = "3.Bloodstained Laboratory"; }
            else if (chapter == "4") { chapterName.text = "4.Damped Gym"; }
            else if (chapter == "5") { chapterName.text = "5.Breeding Ground"; }
            else { chapterName.text = "6.Damp Subterranean Prison"; }
        }
        else
        {
            if (chapter == "1") { chapterName.text = "1.초대"; }
            else if (chapter == "2") { chapterName.text = "2.수상한 학교"; }
            else if (chapter == "3") { chapterName.text = "3.피로 물든 연구실"; }
            else if (chapter == "4") { chapterName.text = "4.기분나쁜 강당"; }
            else if (chapter == "5") { chapterName.text = "5.사육장"; }
            else { chapterName.text = "6.습기찬 지하 감옥"; }
        }
    }
}
