/*
 * Provides the effect and transition steps of an exit sequence: setters for time scale, blur,
 * blood amount and audio pitch, plus FadeCall, which sets up the FadeManager to take the player to
 * the prison position and swap School for Prison. Setfm disables the PlayerController and then
 * copies every argument into the FadeManager's fields, isStart included.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class ExitDramatic : MonoBehaviour
{
  public CameraBloodEffect DramaCam;

  public AudioSource ExitAudio;

  public Blur MotionBlur;

  public AudioSource ScreamAudio;

  public AudioClip ScreamClip;

  

  public AudioSource HeadAudio;

  public AudioClip HeadClip;


  public GameObject Thomax;

  public FadeManager fm;


  public GameObject School;
  public GameObject Prison;

  public PlayerController pc;

  public Transform PrisonPos;

  public Inventory inven;

  public GameObject PrisonWater;


  public void invenRemove()
  {
    inven.removeAllItem();
    // Besides emptying the inventory, this sets the floor state to 5; EvanAI detects the player
    // only on floor state 3.
    GameManager.instance.FloorState = 5;

    PrisonWater.SetActive(true);
  }
  
  public void SetAllValue(float value)
  {

    // Runs only if a CustomTag component is present. One value drives time scale, blood amount and
    // exit pitch, and the scream plays 0.25 lower: for a value of 0.5, time runs at half speed and
    // the scream plays at pitch 0.25.
    if(GetComponent<CustomTag>())
    {
      MotionBlur.enabled = true;

      Time.timeScale = value;

      DramaCam.bloodAmount = value;

      ExitAudio.pitch = value;

      ScreamAudio.pitch = value - 0.25f;

      ScreamAudio.PlayOneShot(ScreamClip);

      HeadAudio.PlayOneShot(HeadClip);

    }


  }

  public void SetThomasActive()
  {
    Thomax.SetActive(true);
  }


  public void Setfm(Transform targetPos, GameObject EnableChapter, GameObject DisableChapter, float FadeOutTime, float FadeInTime, bool isStart, FadeManager.funcname functionName, FadeManager.function pLay, GameObject DelScene)
  {

    pc.enabled = false;
    fm.targetPos = targetPos;
    fm.EnableChapter = EnableChapter;
    fm.DisableChapter = DisableChapter;
    fm.FadeOutTime = FadeOutTime;
    fm.FadeInTime = FadeInTime;
    fm.isStart = isStart;
    fm.func_n = functionName;
    fm.func = pLay;
    fm.DeleteCutScene = DelScene;
  }

  public void FadeCall()
  {
    // Passes a 15 s fade-out and a 0.5 s fade-in, with this GameObject as the cut scene to delete.
    Setfm(PrisonPos, Prison, School, 15f, 0.5f, true, FadeManager.funcname.GoPrison, FadeManager.function.Play, gameObject);

  }


  public void SetMotionBlur(float value,int intvalue)
  {
    MotionBlur.enabled = true;

    MotionBlur.iterations = intvalue;

    MotionBlur.blurSpread = value;
  }

  public void SetTimeScale(float value)
  {
    Time.timeScale = value;
  }

  public void SetBloodEffect(float value)
  {
    DramaCam.bloodAmount = value;
  }


  public void SetAudioPitch(float value)
  {

    ExitAudio.pitch = value;

  }



}
