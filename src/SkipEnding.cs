/*
 * On the ending scene, records the run time as the best time when it beats the stored one, and
 * lets Escape return to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SkipEnding : MonoBehaviour
{
    public HFPS_GameManager gm;

    bool Action;

    void Start()
    {
        int hour = GameManager.instance.hour; int minute = GameManager.instance.minute; int second =(int)GameManager.instance.seconds;
        // Converted to whole seconds for comparison: 1 h 2 min 3.7 s gives 3600 + 120 + 3 = 3723.
        int time = hour * 3600 + minute * 60 + second;

        int BestHour = PlayerPrefs.GetInt("BestHour"); int BestMinute = PlayerPrefs.GetInt("BestMinute"); int BestSeconds = (int)PlayerPrefs.GetFloat("BestSeconds");
        int BestTime = BestHour * 3600 + BestMinute * 60 + BestSeconds;

        if(time < BestTime)
        {
            PlayerPrefs.SetInt("BestHour", GameManager.instance.hour);
            PlayerPrefs.SetInt("BestMinute", GameManager.instance.minute);
            PlayerPrefs.SetFloat("BestSeconds", GameManager.instance.seconds);
        }

        // Missing PlayerPrefs keys read as 0, so with no record stored BestTime is 0. This check
        // then stores the current run as the first best time.
        if(BestTime < 10)
        {
            PlayerPrefs.SetInt("BestHour", GameManager.instance.hour);
            PlayerPrefs.SetInt("BestMinute", GameManager.instance.minute);
            PlayerPrefs.SetFloat("BestSeconds", GameManager.instance.seconds);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Action = true;
            gm.ChangeScene("MainMenu");
        }
    }
}
