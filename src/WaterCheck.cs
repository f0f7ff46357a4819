/*
 * Watches the main camera entering and leaving this water trigger and drives an oxygen gauge from
 * it. Underwater, pc.oxygenGage drains each frame; at zero, RedOxygenOn costs HP every two seconds
 * and escalates a camera blood effect up to the death panel. Leaving resets those effects,
 * restores the land settings and refills the gauge. Each transition first stops every running
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class WaterCheck : MonoBehaviour
{
    /// <summary>
    /// Written only by SetWaterMode and read through GetWaterBool.
    /// </summary>
    public bool StayWater;
    public PlayerController pc;
    public InWaterPlayerController iwpc;
    public bool GetWaterBool() { return StayWater; }
    public Slider oxygenSlider;
    public GameObject OxygenGageBar;
    public Functions fcs;
    public GameObject RedOxygenGageBar;
    public bool SetOxygenGageBool;
    /// <summary>
    /// Ticks every 2 seconds while the gauge is at or below 0.1, costing 20 HP each time. From the
    /// fifth tick bloodAmount rises 0.2 per tick (0.2 at tick 5, 1.2 at tick 10), and from the
    /// tenth tick the death panel is shown.
    /// </summary>
    public IEnumerator RedOxygenOn()
    {
        while (pc.oxygenGage <= 0.1f)
        {
            RedOxygenGageBar.GetComponent<FadeManager>().lastenabled = false;
            RedOxygenGageBar.SetActive(true);
            RedOxygenGageBar.GetComponent<FadeManager>().isStart = true;
            breathCount++;
            pc.HP -= 20;
            fcs.AudioArrayPlay();
            fcs.anotheraudiplay();
            if (breathCount >= 5)
            {
                bloodAmount += 0.2f;
                MainCam.enabled = true;
                MainCam.bloodAmount = bloodAmount;
                MainCam.distortion = bloodAmount;
                if (breathCount >= 10)
                {
                    hfpsGm.ShowDeadPanel();
                }
            }
            yield return new WaitForSeconds(2);
        }
        RedOxygenGageBar.SetActive(false);
    }
    /// <summary>
    /// true drains and false refills; each frame moves pc.oxygenGage by deltaTime over a seconds
    /// setting, so with oxygenSecondinwater = 30 a full gauge empties in 30 seconds.
    /// </summary>
    public IEnumerator SetOxygenGage(bool math)
    {
        SetOxygenGageBool = true;
        if (math)
        {
            if (pc.oxygenGage >= 0)
            {
                while (true)
                {
                    OxygenGageBar.SetActive(true);
                    pc.oxygenGage -= Time.deltaTime / oxygenSecondinwater;
                    oxygenSlider.value = pc.oxygenGage;
                    if (!inwater)
                        break;
                    yield return new WaitForEndOfFrame();
                    if (pc.oxygenGage <= 0)
                    {
                        StartCoroutine(RedOxygenOn()); //산소게이지 고갈시 코루틴시작
                        break; //빠져나오지않으면 StartCoroutine Recursive CallRuntimeException
                    }
                }
            }
        }
        else
        {
            // The refill ends once the gauge reaches 1 and hides the bar.
            if (pc.oxygenGage <= 1)
            {
                while (true)
                {                    
                    pc.oxygenGage += Time.deltaTime / oxygenSecondoutside;
                    oxygenSlider.value = pc.oxygenGage;
                    if (pc.oxygenGage >= 1)
                    {
                        OxygenGageBar.SetActive(false);
                        break;
                    }
                    yield return new WaitForEndOfFrame();
                }
            }
        }
        SetOxygenGageBool = false;
        yield return null;
    }
    /// <summary>
    /// Callers pass a fog end of 5 underwater and 12 outside; the bools pick which movement
    /// controller runs.
    /// </summary>
    private void SetWaterMode(float fogEndDist, bool WaterDetect, bool PlayerController, bool WaterPlayerController)
    {
        RenderSettings.fogEndDistance = fogEndDist;
        StayWater = WaterDetect;
        pc.enabled = PlayerController;
        iwpc.enabled = WaterPlayerController;
    }
    /// <summary>
    /// Restarts the gauge loop for the current water state without stopping coroutines that are
    /// already running.
    /// </summary>
    public void CallBack()
    {
        StartCoroutine(SetOxygenGage(inwater));
    }
    public float oxygenSecondinwater;
    public float oxygenSecondoutside;
    public HFPS_GameManager hfpsGm;
    bool inwater;
    float bloodAmount;
    int breathCount;
    public CameraBloodEffect MainCam;
    private void OnTriggerEnter(Collider other) //5\\_환풍구와 산소게이지
    {      
        if (other.CompareTag("MainCamera"))
        {            
            SetWaterMode(5,true,false,true);
            GameManager.instance.inWater = true;
            // Set before starting the gauge so that it drains; the drain loop also rereads it each
            // frame.
            inwater = true;
            StopAllCoroutines(); //다른 코루틴 다 멈추고(RedOxygen On과 SetOxygenGage 돌던 코루틴은 다 멈춘다)
            StartCoroutine(SetOxygenGage(inwater));
        }
        else if (other.CompareTag("HideBox")) //2. 랜턴 스테이지 맨 처음 탈출 구간
        {
            other.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        else if (other.CompareTag("WaterFall")) //3. 수중 찾아오기
        {
            other.transform.parent = this.transform; //부모 자식 구조 워터파시트리거와 물이랑
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("MainCamera"))
        {           
            OutWater();
            // Set to false first so the restarted SetOxygenGage takes the refill branch.
            inwater = false;
            StopAllCoroutines();
            StartCoroutine(SetOxygenGage(inwater));
            SetWaterMode(12,false,true,false);
            GameManager.instance.inWater = false;                  
        }
    }
    /// <summary>
    /// Clears the suffocation state built up by RedOxygenOn so the next dive starts fresh.
    /// </summary>
    public void OutWater()
    {
        RedOxygenGageBar.SetActive(false);
        breathCount = 0;
        bloodAmount = 0;
        MainCam.bloodAmount = 0;
        MainCam.distortion = 0;
        MainCam.enabled = false;
    }
}
