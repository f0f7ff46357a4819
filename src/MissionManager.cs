/*
 * Shows chapter titles and mission lines on screen, plays a cue and fades the text out.
 * MissionText is the entry point: it skips keys already shown, translates known English chapter
 * names when Korean is the saved language, records the key, sets the title, asks LocalizeedMission
 * for the localized line and starts FadeControl. When GameManager has not yet started, init shows
 * the opening chapter and hands control to the FadeManager. The list of shown keys and the fade
 * alpha persist across calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class MissionManager : MonoBehaviour
{
    [Header("Components")]
    public TextMeshProUGUI MissionTitle;
    public GameObject MissionInfo;
    public AudioSource MissionSound;
    public FadeManager fm;
    public GameObject waterfall;
    bool isCoroutine;

    [Header("Settigs")]
    float fade;

    [Header("DataBases")]
    public List<string> checkList=new List<string>();
    /// <summary>
    /// Index 0 plays for mission-only messages, index 1 when a chapter title is shown.
    /// </summary>
    public AudioClip[] MissionAudioClip=new AudioClip[2];

    private void OnEnable()
    {
        // Runs the sibling LanguageChanger's LanguageChange on every enable.
        GetComponent<LanguageChanger>().LanguageChange();
    }
    void Start()
    {
        init();
    }

    private void init()
    {
        // Both texts start fully transparent, so nothing shows until a mission fades in.
        fade = 0;
        MissionTitle.color=new Color(1,1,1,fade);
        MissionInfo.GetComponent<TextMeshProUGUI>().color = new Color(1, 1, 1, fade);
        // The opening message runs only while isStart is false, and setting it makes later starts
        // skip it.
        if (!GameManager.instance.isStart)
        {
			Debug.Log("게임시작");
			GameManager.instance.isStart = true;
            if (PlayerPrefs.GetString("Language") == "ENGLISH")
            {
                MissionText("1.INVITATION",true,"HT001",GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
            }
                
            else
            {
                MissionText("1.초대", true, "HT001", GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
            }  
            GameManager.instance.chapterName = 1;
            // The FadeManager is told to enable objects and begin once the first chapter is set.
            fm.func_n = FadeManager.funcname.EnableObject;
            fm.isStart = true;
        }
    }

    IEnumerator FadeControl(float fadewaitT, float fadeT,bool UseTitle)
    {
        // Text becomes fully visible, holds for fadewaitT seconds, then alpha falls linearly: with
        // fadeT 2, after 1 second t is 1 and fade is 0.5.
        fade = 1;
       SetTextColor (1,1,1,fade,UseTitle);
      
        float t = fadeT;

        yield return new WaitForSeconds(fadewaitT);


        while (fade > 0)
        {
            t -= Time.smoothDeltaTime;
            fade=t/fadeT;
            SetTextColor(1, 1, 1, fade, UseTitle);
            

            yield return new WaitForEndOfFrame();
        }

    }
    public void MissionText(string chapter, bool UseTitle, string key, float fadewaitT, float fadeT)
    {
        bool isExist=false;
        if (checkList.Count > 0)
        {
            for (int i = 0; i < checkList.Count; i++)
            {
                // A listed key counts as shown, except that HT521 and CT_TP may always repeat and
                // HT520 repeats unless the waterfall object is active.
                if (key == checkList[i])
                {
                    
                    if (key == "HT521" || key == "HT520"||key=="CT_TP")
                    {
                        if(key=="HT520" && waterfall.activeSelf)
                        {
                            isExist = true;
                        }
                    }
                    else
                    {
                        isExist = true;
                    }
                }
            }
        }
        if (!isExist)
        {
            // Only these six English chapter names are translated; any other string is shown as
            // passed.
            if (PlayerPrefs.GetString("Language") == "한국어")
            {
                if (chapter == "1.INVITATION")
                {
                    chapter = "1.초대";
                }
                else if (chapter == "2.Mystery School")
                {
                    chapter = "2.수상한 학교";
                }
                else if (chapter == "3. Bloodstained Laboratory")
                {
                    chapter = "3. 피로물든 연구실";
                }
                else if (chapter == "4.Damped Gym")
                {
                    chapter = "4.기분나쁜 강당";
                }
                else if (chapter == "5.Breeding Ground")
                {
                    chapter = "5.사육장";
                }
                else if (chapter == "6.Damp Subterranean Prison")
                {
                    chapter = "6.습기찬 지하 감옥";
                }
            }
                
            
                // The key is appended even for repeatable keys, so the list can hold the same key
                // more than once.
                checkList.Add(key);
                MissionTitle.text = chapter;
                MissionInfo.GetComponent<LocalizeedMission>().ChangeMission(key);
                if (UseTitle)
                {
                    MissionSound.clip = MissionAudioClip[1];
                    MissionSound.Play();
                }
                else
                {
                    MissionSound.clip = MissionAudioClip[0];
                    MissionSound.Play();
                }
                // Stopping all coroutines cancels any running fade, so the new message starts from
                // full alpha instead of being faded by an older loop.
                StopAllCoroutines();
                StartCoroutine(FadeControl(fadewaitT, fadeT, UseTitle));
            
            
        }
        
    }
    void SetTextColor(float r, float g, float b, float a, bool UseTitle)
    {
        if (UseTitle)
        {
            MissionTitle.color = new Color(r, g, b, a);
            MissionInfo.GetComponent<TextMeshProUGUI>().color = new Color(r, g, b,a);
        }
        else
        {
            // Without a title, the title's alpha only ever drops: a faded title stays hidden
            // behind a mission-only update, while a visible one fades along with it.
            if(MissionTitle.color.a > a)
            {
                MissionTitle.color = new Color(r, g, b, a);
            }
            MissionInfo.GetComponent<TextMeshProUGUI>().color = new Color(r, g, b, a);
        }
    }
    
}
