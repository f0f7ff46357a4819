/*
 * Watches the attached video's playback time, starts a single fade through the manager on
 * GAMEMANAGER at 67 seconds, and after 70.5 seconds shows the ending UI and level and deactivates
 * itself.
 */
using UnityEngine;
using UnityEngine.Video;

public class LastEndingViDEO : MonoBehaviour
{
    [HideInInspector]
    public FadeManager fm;

    public GameObject EndingUI;
    public GameObject EndingLevel;
    VideoPlayer vp;

    bool isTrigger;

    void Start()
    {
        vp = GetComponent<VideoPlayer>();
        fm = GameObject.Find("GAMEMANAGER").GetComponent<FadeManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if(isTrigger == false && vp.time >= 67)
        {
            fm.FadeOutTime = 2;
            fm.FadeInTime = 1;
            fm.FadeStopTime = 1.5f;
            fm.isStart = true;
            fm.func = FadeManager.function.Empty;
            // Without this flag the fade would restart on every frame while the time stays past
            // 67.
            isTrigger = true;
        }

        if(vp.time > 70.5)
        {
            EndingUI.SetActive(true);
            EndingLevel.SetActive(true);
            gameObject.SetActive(false);

        }
    }

}
