/*
 * Runs a three-phase alpha fade on one target chosen by ft, it and tt: alpha rises from 0 to 1
 * over FadeOutTime, holds for FadeStopTime, then falls back to 0 over FadeInTime. Between the hold
 * and the fall, an action picked by func_n can run once. Callers assign the matching temp target,
 * tempcolor, the three timings and func/func_n, then set isStart. Update consumes that flag and
 * starts FadeControl. The actions toggle floor, chapter and cut-scene objects, move the object
 * tagged "Player", and read and write shared progress on GameManager.instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class FadeManager : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake with no duplicate check, so the last FadeManager to wake is the one other
	/// scripts reach.
	/// </summary>
	public static FadeManager instance;
	public enum FadeType
	{
		GameObject,
		Image,
		Text
	}
	/// <summary>
	/// Selects which temp reference FadeSetAlpha writes. Only the reference matching ft plus it or
	/// tt needs to be assigned.
	/// </summary>
	[HideInInspector]
	public FadeType ft = FadeType.Image;
	public enum ImageType
	{
		Image,
		RawImage
	}
	[HideInInspector]
	public ImageType it;
	public enum TextType
	{
		Text,
		TextMeshPro,
		TextMeshProUGUI
	}
	[HideInInspector]
	public TextType tt = TextType.TextMeshProUGUI;

    public enum function
    {
        Empty,
        Play
    }
    /// <summary>
    /// Play makes FadeControl run the action named by func_n once, after the hold phase. Empty
    /// skips the action but still fades.
    /// </summary>
    [HideInInspector]
    public function func;
    public enum funcname
    {
        CutSceneCamera,
        TrickLoading,
        EndSceneCamera,
        EnableObject,
        TrickLoadings,
        GoPrison
    }
    [HideInInspector]
    public funcname func_n;

    [HideInInspector]
	public GameObject tempobj;
	[HideInInspector]
	public Image tempimg;
	[HideInInspector]
	public RawImage temprawimg;
	[HideInInspector]
	public Text temptxt;
	[HideInInspector]
	public TextMeshPro temptxtmp;
	[HideInInspector]
	public TextMeshProUGUI temptxtmpugui;
	[HideInInspector]
	public Color tempcolor;
	[HideInInspector]
	float t;
	[HideInInspector]
	float colorAlpha;
	[HideInInspector]
	public float FadeInTime;
	[HideInInspector]
	public float FadeStopTime;
	[HideInInspector]
	public float FadeOutTime;
	/// <summary>
	/// One-shot request flag. Setting it again while a fade is running starts a second coroutine
	/// that shares t and colorAlpha with the first.
	/// </summary>
	[HideInInspector]
	public bool isStart;

    public Transform targetPos;
    public GameObject TrickLoadingImage;
    public GameObject EnableChapter;
    public GameObject DisableChapter;
    public PlayerController PlayerCtrl;
    public GameObject DeleteCutScene;
    public EventTrigger.TriggerEvent customCallback;

    public GameObject GYM;
    public GameObject Floor3F;
    public GameObject[] FloorOnes;
    public GameObject[] FloorTwos;

    BaseEventData eventData = new BaseEventData(EventSystem.current);
    /// <summary>
    /// When true, PlayerCtrl is re-enabled as the fade-in phase starts; when false, FadeControl
    /// leaves it as it is.
    /// </summary>
    public bool lastenabled = true;

    private void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (isStart)
        {
            // Cleared before starting the coroutine so the next frame does not start another one.
            isStart = false;
            StartCoroutine(FadeControl());
        }
    }

    public IEnumerator FadeControl()
    {
        colorAlpha = 0.0f;

        t = 0.0f;

        // Alpha is elapsed time over FadeOutTime; with FadeOutTime 1.5 and 0.5 s frames it goes
        // 0.33, 0.67, 1.0. The last step can push t past FadeOutTime, giving alpha slightly above
        // 1.
        while (t < FadeOutTime)
        {
            t += Time.smoothDeltaTime;
            colorAlpha = t / FadeOutTime;
            FadeSetAlpha();
            yield return new WaitForEndOfFrame();
        }

        t = 0.0f;
        // Hold phase: alpha stays at its last fade-out value while only time advances.
        while (t < FadeStopTime)
        {
            t += Time.smoothDeltaTime;
            yield return new WaitForEndOfFrame();
        }

        // Only one action runs, chosen by func_n; a func_n value with no branch runs nothing.
        if (func == function.Play)
        {
            if(func_n == funcname.CutSceneCamera)
            {
                CutSceneCamera();
            }
            else if(func_n == funcname.TrickLoading)
            {
                TrickLoading(targetPos, TrickLoadingImage, EnableChapter, DisableChapter, DeleteCutScene);
            }
            else if(func_n == funcname.EndSceneCamera)
            {
                EndingSceneCamera();
            }
            else if(func_n == funcname.EnableObject)
            {
                EnableObject();
            }
            else if(func_n == funcname.TrickLoadings)
            {
                TrickLoadings();
            }
            else if(func_n == funcname.GoPrison)
            {
                GoPrison(targetPos, TrickLoadingImage, EnableChapter, DisableChapter, DeleteCutScene);
            }
        }
        

        // Fade-in counts t down from FadeInTime, so with FadeInTime 1 and 0.25 s frames alpha goes
        // 0.75, 0.5, 0.25, 0. The final step can leave t slightly below zero.
        t = FadeInTime;

        if(lastenabled)
            PlayerCtrl.enabled = true;

        while (t > 0.0f)
        {
            t -= Time.smoothDeltaTime;
            colorAlpha = t / FadeInTime;
            FadeSetAlpha();
            yield return new WaitForEndOfFrame();
        }

        // Only when this object also has HFPS_GameManager: timings go back to 1 and 1.5, func is
        // cleared so the next fade runs no action, and timeScale is restored to 1.
        if (GetComponent<HFPS_GameManager>())
        {
            FadeInTime = 1;
            FadeOutTime = 1.5f;
            func = function.Empty;
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Sets every FloorOnes object inactive; every entry must be assigned.
    /// </summary>
    private void EnableObject()
    {
        for(int i =0; i <FloorOnes.Length; i++)
        {
            FloorOnes[i].SetActive(false);   
        }
    }

    /// <summary>
    /// Keeps tempcolor's RGB and replaces only alpha. For GameObject, MeshRenderer is checked
    /// before SkinnedMeshRenderer; if neither exists nothing changes. Reading .material gives that
    /// renderer its own material instance.
    /// </summary>
    void FadeSetAlpha()
    {
        if (ft == FadeType.GameObject)
        {
            if (tempobj.GetComponent<MeshRenderer>())
                tempobj.GetComponent<MeshRenderer>().material.color = new Color(tempcolor.r, tempcolor.g, tempcolor.b, colorAlpha);
            else if (tempobj.GetComponent<SkinnedMeshRenderer>())
                tempobj.GetComponent<SkinnedMeshRenderer>().material.color = new Color(tempcolor.r, tempcolor.g, tempcolor.b, colorAlpha);
            
        }
        else if (ft == FadeType.Image)
        {
            if (it == ImageType.Image)
                tempimg.color = new Color(tempcolor.r, tempcolor.g, tempcolor.b, colorAlpha);
            else if (it == ImageType.RawImage)
                temprawimg.color = new Color(tempcolor.r, tempcolor.g, tempcolor.b, colorAlpha);
        }
        else if (ft == FadeType.Text)
        {
            if (tt == TextType.Text)
                temptxt.color = new Color(tempcolor.r, tempcolor.g, tempcolor.b, colorAlpha);
            else if (tt == TextType.TextMeshPro)
                temptxtmp.color = new Color(tempcolor.r, tempcolor.g, tempcolor.b, colorAlpha);
            else if (tt == TextType.TextMeshProUGUI)
                temptxtmpugui.color = new Color(tempcolor.r, tempcolor.g, tempcolor.b, colorAlpha);
        }
    }

    /// <summary>
    /// The cut-scene object is picked by casting GameManager.instance.csn to int, so Arrayobj must
    /// follow the CutSceneName order.
    /// </summary>
    public void CutSceneCamera()
    {
        GetComponent<TriggerControl>().Arrayobj[(int)GameManager.instance.csn].SetActive(true);
    }

    /// <summary>
    /// First the trigger object is turned off and the AudioListener on fortriggergameobject2 is
    /// disabled, then the cut-scene object for csn is activated.
    /// </summary>
    public void EndingSceneCamera()
    {
        GetComponent<TriggerControl>().fortriggergameobject.SetActive(false);
        GetComponent<TriggerControl>().fortriggergameobject2.GetComponent<AudioListener>().enabled = false;
        GetComponent<TriggerControl>().Arrayobj[(int)GameManager.instance.csn].SetActive(true);
    }

    public void MoveSceneAtoB()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Sequence: hide the optional cut scene, show GYM on FloorState 4, swap chapters, teleport the
    /// player, reset USBCount, show the chapter-6 title, then flag autosave. TrickLoadingImage is
    /// not used here.
    /// </summary>
    public void GoPrison(Transform targetPos, GameObject TrickLoadingImage, GameObject EnableChapter, GameObject DisableChapter, GameObject CutScene)
    {
        if (CutScene != null)
        {
            CutScene.SetActive(false);
        }
        if(GameManager.instance.FloorState == 4)
        {
            GYM.SetActive(true);
        }
        DisableChapter.SetActive(false);

        // The position is written directly to the transform, so the player must not be
        // repositioned by something else the same frame.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>().position = targetPos.position;

        EnableChapter.SetActive(true);
        MissionControl missioncontrol = EnableChapter.GetComponent<MissionControl>();

        GameManager.instance.USBCount = 0;

        // Only the exact PlayerPrefs value "ENGLISH" gets the English title; any other value,
        // including an unset key, gets the other-language title.
        if (PlayerPrefs.GetString("Language") == "ENGLISH")
        {
            missioncontrol.MissionScripts.MissionText("6.Damp Subterranean Prison", true, missioncontrol.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
        }
        else
        {
            missioncontrol.MissionScripts.MissionText("6.습기찬 지하 감옥", true, missioncontrol.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
        }
        
        GameManager.instance.chapterName = 6;

        GameObject GM = GameObject.Find("GAMEMANAGER");
        // Assumes an Autosave exists in the scene and sets its isHit flag.
        Autosave autosave = FindObjectOfType(typeof(Autosave)) as Autosave;
        autosave.isHit = true;
    }

    /// <summary>
    /// Hides the optional cut scene and cycles both floor arrays on and off. It then shows GYM on
    /// FloorState 4 or Floor3F on FloorState 3; any other state enables neither.
    /// </summary>
    public void TrickLoading(Transform targetPos, GameObject TrickLoadingImage, GameObject EnableChapter, GameObject DisableChapter, GameObject CutScene)
    {
        if (CutScene != null)
        {
            CutScene.SetActive(false);
        }
        TrickLoadings();
        TrickLoadings2();

        if (GameManager.instance.FloorState == 4)
        {
            GYM.SetActive(true);
        }
        else if (GameManager.instance.FloorState == 3)
        {
            Floor3F.SetActive(true);
        }
    }

    /// <summary>
    /// Each object is activated and then deactivated within the same call, so its activation
    /// callbacks run while it ends up inactive.
    /// </summary>
    public void TrickLoadings()
    {
        for(int i =0; i<FloorOnes.Length; i++)
        {
            FloorOnes[i].SetActive(true);
            FloorOnes[i].SetActive(false);
        }
    }

    public void TrickLoadings2()
    {
        for (int i = 0; i < FloorTwos.Length; i++)
        {
            FloorTwos[i].SetActive(true);
            FloorTwos[i].SetActive(false);
        }
    }

    /// <summary>
    /// Looks up the object tagged "Player" on each call and copies targetPos's world position onto
    /// it.
    /// </summary>
    public void MovePosAtoB(Transform targetPos)
    {
        Transform playerpos = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        playerpos.position = targetPos.position;
    }
}
