/*
 * Runs scripted story events when the player walks into, stays in, or leaves a trigger volume, and
 * the GameObject's name picks which branch runs. Branches write shared state on
 * GameManager.instance (FloorState, chapterName, cut-scene name and flags), drive the doors,
 * animations and audio wired into the generic fortriggergameobject slots and Arrayobj, and start
 * screen fades by writing fields on the FadeManager found in Start. isUsed makes most enter
 * branches fire once, while floor-change branches check FloorState instead so they only act from
 * the expected floor. XRoomStart chains many fades through XroomFade, and DecreaseSelreliaSound
 * steps monster audio down to silence. Start must run before any trigger touches inv or fm.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.PostProcessing;

/// <summary>
/// One script serves every trigger in the scene, so a branch only runs on an object whose name
/// matches exactly; renaming a trigger object silently disables its behaviour.
/// </summary>
public class TriggerControl : MonoBehaviour {

    /// <summary>
    /// The five slots have no fixed meaning and differ per trigger; for example, Trigger07 passes
    /// slot 2 to Setfm as the chapter to enable and slot 1 as the chapter to disable.
    /// </summary>
    public GameObject fortriggergameobject;
    public GameObject fortriggergameobject2;
    public GameObject fortriggergameobject3;
    public GameObject fortriggergameobject4;
    public GameObject fortriggergameobject5;
    /// <summary>
    /// Not read by any code in this class.
    /// </summary>
    public PostProcessingProfile proFile;

    private bool istr = false;

    public Collider DoorCollider;
    [HideInInspector]
    public Inventory inv;
    [HideInInspector]
    public FadeManager fm;
    public PlayerController pc;

    /// <summary>
    /// The Inspector sets the real length. On the Trigger52 object XRoomStart reads indexes up to
    /// 30, so that array needs at least 31 entries, and the ending branches read indexes up to 6.
    /// </summary>
    public GameObject[] Arrayobj = new GameObject[5];
    public Material[] Color = new Material[3];
    /// <summary>
    /// Checked at the top of OnTriggerEnter; once true, no enter branch on this object runs again.
    /// Trigger15 also sets it on another trigger's component to disarm that trigger.
    /// </summary>
    public bool isUsed = false;

    /// <summary>
    /// Current level of the DecreaseSelreliaSound ramp, applied to all four monster audio sources
    /// on each step.
    /// </summary>
    float vol = 0;
	/// <summary>
	/// Index of the next Arrayobj entry that XroomFade activates. It counts the fades made so far
	/// and keeps growing after it passes the array length.
	/// </summary>
	int xroomI = 0;

    // Use this for initialization
    void Start () {
        // Both lookups search for the object by name, so a scene without a GAMEMANAGER object
        // throws here and leaves inv and fm null.
        inv = GameObject.Find("GAMEMANAGER").GetComponent<HFPS_GameManager>().inventoryScript;
        fm = GameObject.Find("GAMEMANAGER").GetComponent<FadeManager>();
        istr = false;
    }

    /// <summary>
    /// Runs on every physics step while the player is inside, with no isUsed check, so these
    /// branches keep reasserting their state instead of firing once.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player") && name == "Trigger16")
        {
            // Trigger16 and Trigger17 set the same flag in OnTriggerEnter too; repeating it here
            // keeps it correct while the player lingers in the volume.
            GameManager.instance.GymOnPlayer = true;
        }
        else if (other.CompareTag("Player") && name == "Trigger17")
        {
            GameManager.instance.GymOnPlayer = false;
        }
        else if (other.CompareTag("Player") && name == "Trigger22")
        {
                // Restores the detection distance from tempDetectDistance each step, because
                // leaving this volume sets it to 0.
                fortriggergameobject.GetComponent<SelreliaAI>().SelreliaBool = true;
                fortriggergameobject.GetComponent<SelreliaAI>().Dist.TraceDetectDistance = fortriggergameobject.GetComponent<SelreliaAI>().tempDetectDistance;
                // Both Evan objects are switched off here so they are not chasing while Selrelia is.
                if (fortriggergameobject2.GetComponent<EvanAI>().EvanBool)
                {
                    fortriggergameobject2.GetComponent<EvanAI>().EvanBool = false;
                }
                // Each flag is cleared only when it is set, so repeated steps inside the volume
                // write nothing once both are false.
                if (fortriggergameobject2.GetComponent<EvanAI>().isNav)
                {
                    fortriggergameobject2.GetComponent<EvanAI>().isNav = false;
                }
                if (fortriggergameobject3.GetComponent<EvanAI>().EvanBool)
                {
                    fortriggergameobject3.GetComponent<EvanAI>().EvanBool = false;
                }
                if (fortriggergameobject3.GetComponent<EvanAI>().isNav)
                {
                    fortriggergameobject3.GetComponent<EvanAI>().isNav = false;
                }
        }
        else if (other.CompareTag("Player") && name == "Trigger23")
        {
                // Holds the chase flag on only while the player is inside; OnTriggerExit for
                // Trigger23 clears it along with isNav.
                fortriggergameobject.GetComponent<EvanAI>().EvanBool = true;
        }
        else if (other.CompareTag("Player") && name == "Trigger37")
        {
            // Trigger37 switches off the Evan in its slot 1 on every step the player spends
            // inside.
            if (fortriggergameobject.GetComponent<EvanAI>().EvanBool)
            {
                fortriggergameobject.GetComponent<EvanAI>().EvanBool = false;
            }
            if (fortriggergameobject.GetComponent<EvanAI>().isNav)
            {
                fortriggergameobject.GetComponent<EvanAI>().isNav = false;
            }
        }
    }
    /// <summary>
    /// Not gated by isUsed, so it repeats on every exit. Trigger82 and Trigger83 set FloorState to
    /// 7 on entry, so while the player is inside it reads 7, and after leaving it reads 6 or 5
    /// whichever side they leave by.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && name == "Trigger22")
        {
                fortriggergameobject.GetComponent<SelreliaAI>().SelreliaBool = false;
                // A distance of 0 keeps Selrelia from detecting anything while the player is
                // outside this volume.
                fortriggergameobject.GetComponent<SelreliaAI>().Dist.TraceDetectDistance = 0;
        }
        else if (other.CompareTag("Player") && name == "Trigger23")
        {
                fortriggergameobject.GetComponent<EvanAI>().EvanBool = false;
                fortriggergameobject.GetComponent<EvanAI>().isNav = false;
        }
        else if (other.CompareTag("Player") && name == "Trigger82")
        {
            // Paired with the Trigger82 enter branch, which sets 7, so FloorState reads 7 only
            // while the player is inside this volume.
            GameManager.instance.FloorState = 6;
        }
        else if (other.CompareTag("Player") && name == "Trigger83")
        {
            GameManager.instance.FloorState = 5;
        }
        else if (other.CompareTag("Player") && name == "Trigger84")
        {
            // On entry, Trigger84 calls MinhoAI.PlayerInWater instead of changing the floor;
            // FloorState changes to 5 only on exit.
            GameManager.instance.FloorState = 5;
        }
    }

    /// <summary>
    /// Freezes player control, then copies the fade settings into fm. It only writes fields; fm
    /// acts on them, and every caller here passes isStart true and this trigger's transform as
    /// targetPos. Player control is not re-enabled anywhere in this class.
    /// </summary>
    public void Setfm(Transform targetPos, GameObject EnableChapter, GameObject DisableChapter, float FadeOutTime, float FadeInTime, bool isStart, FadeManager.funcname functionName, FadeManager.function pLay)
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
    }

    /// <summary>
    /// Only Player-tagged colliders on a trigger that isn't yet used reach the name chain. Branches
    /// that never set isUsed can fire on every entry: the floor changes, Trigger05, 06, 16, 17, 32,
    /// 33, 34, 51, 82, 83, 84 and both GameClear branches. Trigger04 and Trigger50 set it only when
    /// their condition holds, so they stay armed until then.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Player") && !isUsed)
        {
            if (name == "Trigger01") //학교 들어오기 전 1
            {
                isUsed = true;

                // FloorState 1 is the value Trigger07 requires before it lets the player into
                // floor 2.
                GameManager.instance.FloorState = 1;
                // Closes the main door behind the player, then sets the DynamicObject fields so
                // the door reads as shut and locked rather than just animated closed.
                fortriggergameobject.GetComponent<Animation>().Play("MainDoor_close");
                fortriggergameobject.GetComponent<AudioSource>().Play();
                DynamicObject DO = fortriggergameobject.GetComponent<DynamicObject>();
                DO.isOpen = false;
                DO.isUnlocked = false;
                DO.useType = DynamicObject.type.Locked;
                MissionControl mC = GetComponent<MissionControl>();
                // Item 28 is removed only when the inventory holds it, so entering without it
                // skips the removal.
                if (inv.CheckItemIDInventory(28))
                {
                    inv.RemoveItem(28);
                }
                // Any Language value other than ENGLISH, including a missing key, shows the Korean
                // title.
                if (PlayerPrefs.GetString("Language") == "ENGLISH")
                    mC.MissionScripts.MissionText("2.Mystery School", true, mC.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
                else
                    mC.MissionScripts.MissionText("2.수상한 학교", true, mC.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
                // chapterName matches the number in the mission title just shown; Trigger07 and
                // Trigger31 raise it to 3 and 4.
                GameManager.instance.chapterName = 2;
            }
            else if (name == "Trigger02")  //문닫아
            {
                isUsed = true;
                fortriggergameobject.GetComponent<AudioSource>().Play();
                // Play with no clip name plays the Animation's default clip, unlike Trigger01,
                // which names its clip.
                fortriggergameobject.GetComponent<Animation>().Play();
                fortriggergameobject.GetComponent<DynamicObject>().isOpen = true;
                this.GetComponent<Functions>().myAudioPlay();
            }
            else if (name == "Trigger03")  //문으로떨어져
            {
                isUsed = true;

                // Turning off kinematic hands the object to physics, so it falls from where it
                // stands.
                fortriggergameobject.GetComponent<Rigidbody>().isKinematic = false;
                fortriggergameobject.GetComponent<AudioSource>().Play();

            }
            else if (name == "Trigger04")  //쿵쿵소리
            {

                // Fires only if the slot 2 sound is playing when the player enters; otherwise
                // isUsed stays false and a later entry tries again.
                if (fortriggergameobject2.GetComponent<AudioSource>().isPlaying)
                {
                    isUsed = true;
                    fortriggergameobject.SetActive(true);
                    fortriggergameobject2.GetComponent<AudioSource>().Stop();
                    GameManager.instance.isLockerTxt = true;
                    MissionControl mC = GetComponent<MissionControl>();
                    // Passes false with the chapter 2 title, where Trigger01 passes true, and it
                    // does not check the language setting.
                    mC.MissionScripts.MissionText("2.Mystery School", false, mC.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
                }
            }
            else if (name == "Trigger05") //메롱 소리
            {
                // Trigger05 and Trigger06 test opposite sides of a 200 degree yaw on slot 1, whose
                // eulerAngles.y lies between 0 and 360. At exactly 200 both fire; at 150 only
                // Trigger05 does. Neither sets isUsed, so the sound is moved to slot 3 and
                // replayed on every entry that passes.
                if (fortriggergameobject.transform.eulerAngles.y <= 200)
                {
                    fortriggergameobject2.transform.position = fortriggergameobject3.transform.position;
                    fortriggergameobject2.GetComponent<AudioSource>().Play();
                }
            }
            else if (name == "Trigger06") //메롱 소리
            {
                if (fortriggergameobject.transform.eulerAngles.y >= 200)
                {
                    fortriggergameobject2.transform.position = fortriggergameobject3.transform.position;
                    fortriggergameobject2.GetComponent<AudioSource>().Play();
                }
            }
            else if (name == "Trigger07")  //실험실 입장
            {

                // Acts only when coming from floor 1. FloorState changes to 2 after Setfm, and
                // Trigger08, 20 and 18 all require 2 to leave again.
                if (GameManager.instance.FloorState == 1)
                {
                    MissionControl mC = GetComponent<MissionControl>();
                    // Clears the warning, eye and ear icons on the PlayerStateUI in slot 5 so none
                    // carry over into the new area.
                    fortriggergameobject5.GetComponent<PlayerStateUI>().DisableState(PlayerStateUI.StateType.Warning);
                    fortriggergameobject5.GetComponent<PlayerStateUI>().DisableState(PlayerStateUI.StateType.Eye);
                    fortriggergameobject5.GetComponent<PlayerStateUI>().DisableState(PlayerStateUI.StateType.Ear);
                    if (PlayerPrefs.GetString("Language") == "ENGLISH")
                        mC.MissionScripts.MissionText("3. Bloodstained Laboratory", true, mC.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
                    else
                        mC.MissionScripts.MissionText("3. 피로물든 연구실", true, mC.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
                    GameManager.instance.chapterName = 3;
                    Setfm(transform, fortriggergameobject2, fortriggergameobject, 0.5f, 0.5f, true, FadeManager.funcname.TrickLoading, FadeManager.function.Play);
                    GameManager.instance.FloorState = 2;
                    StopCoroutine("DecreaseSelreliaSound");
                    // Entering floor 2 restores full volume on the monster sources that
                    // DecreaseSelreliaSound fades out when the player leaves floor 2.
                    fortriggergameobject3.GetComponent<AudioSource>().volume = 1;
                    // Finds the hor_mon_1.1 child by name; Find returns null if it is renamed, and
                    // this line then throws. That child's own TriggerControl slots 1 and 2 hold
                    // two more AudioSources, so four sources are reset in all.
                    fortriggergameobject3.transform.Find("hor_mon_1.1").gameObject.GetComponent<AudioSource>().volume = 1;
                    fortriggergameobject3.transform.Find("hor_mon_1.1").gameObject.GetComponent<TriggerControl>().fortriggergameobject.GetComponent<AudioSource>().volume = 1;
                    fortriggergameobject3.transform.Find("hor_mon_1.1").gameObject.GetComponent<TriggerControl>().fortriggergameobject2.GetComponent<AudioSource>().volume = 1;
                }
            }
            else if (name == "Trigger08")  //실험실 퇴장
            {
                // Reverse of Trigger07: floor 2 back to 1, with this object's own slots telling
                // Setfm which chapter to enable and which to disable.
                if (GameManager.instance.FloorState == 2)
                {
                    fortriggergameobject5.GetComponent<PlayerStateUI>().DisableState(PlayerStateUI.StateType.Warning);
                    fortriggergameobject5.GetComponent<PlayerStateUI>().DisableState(PlayerStateUI.StateType.Eye);
                    fortriggergameobject5.GetComponent<PlayerStateUI>().DisableState(PlayerStateUI.StateType.Ear);
                    GameManager.instance.FloorState = 1;
                    Setfm(transform, fortriggergameobject, fortriggergameobject2, 0.5f, 0.5f, true, FadeManager.funcname.TrickLoading, FadeManager.function.Play);
                    // A step of 0.1 lowers the volume by 0.1 every 0.1 s, so the monsters fade out
                    // over about one second after the player leaves floor 2.
                    StartCoroutine(DecreaseSelreliaSound(0.1f));
                }
            }
            else if (name == "Trigger20")//2=>3
            {
                // Floor 2 to 3. The same monster fade-out runs as when leaving for floor 1.
                if (GameManager.instance.FloorState == 2)
                {
                    GameManager.instance.FloorState = 3;
                    Setfm(transform, fortriggergameobject, fortriggergameobject2, 0.5f, 0.5f, true, FadeManager.funcname.TrickLoading, FadeManager.function.Play);
                    StartCoroutine(DecreaseSelreliaSound(0.1f));
                    fortriggergameobject5.GetComponent<PlayerStateUI>().DisableState(PlayerStateUI.StateType.Warning);
                    fortriggergameobject5.GetComponent<PlayerStateUI>().DisableState(PlayerStateUI.StateType.Eye);
                    fortriggergameobject5.GetComponent<PlayerStateUI>().DisableState(PlayerStateUI.StateType.Ear);
                }
            }
            else if (name == "Trigger21")//3=>2
            {
                // Floor 3 back to 2. Slot 1 is deactivated after the fade settings are written,
                // and the first sound on the hor_mon_1.1 child's TriggerControl goes back to 0.5
                // here, where Trigger07 restores it to 1.
                if (GameManager.instance.FloorState == 3)
                {
                    GameManager.instance.FloorState = 2;
                    Setfm(transform, fortriggergameobject, fortriggergameobject2, 0.5f, 0.5f, true, FadeManager.funcname.TrickLoading, FadeManager.function.Play);
                    fortriggergameobject.SetActive(false);
                    StopCoroutine("DecreaseSelreliaSound");
                    fortriggergameobject3.GetComponent<AudioSource>().volume = 1;
                    fortriggergameobject3.transform.Find("hor_mon_1.1").gameObject.GetComponent<AudioSource>().volume = 1;
                    fortriggergameobject3.transform.Find("hor_mon_1.1").gameObject.GetComponent<TriggerControl>().fortriggergameobject.GetComponent<AudioSource>().volume = 0.5f;
                    fortriggergameobject3.transform.Find("hor_mon_1.1").gameObject.GetComponent<TriggerControl>().fortriggergameobject2.GetComponent<AudioSource>().volume = 1;
                    fortriggergameobject5.GetComponent<PlayerStateUI>().DisableState(PlayerStateUI.StateType.Warning);
                    fortriggergameobject5.GetComponent<PlayerStateUI>().DisableState(PlayerStateUI.StateType.Eye);
                    fortriggergameobject5.GetComponent<PlayerStateUI>().DisableState(PlayerStateUI.StateType.Ear);
                }
            }
            else if (name == "Trigger18")//2=>4
            {
                // Floor 2 to 4. Here slot 5 holds the ObjectActive component to switch off, and
                // the PlayerStateUI whose icons are cleared sits in slot 4.
                if (GameManager.instance.FloorState == 2)
                {
                    GameManager.instance.FloorState = 4;
                    Setfm(transform, fortriggergameobject, fortriggergameobject2, 0.5f, 0.5f, true, FadeManager.funcname.TrickLoading, FadeManager.function.Play);
                    StartCoroutine(DecreaseSelreliaSound(0.1f));
                    fortriggergameobject5.GetComponent<ObjectActive>().enabled = false;
                    fortriggergameobject4.GetComponent<PlayerStateUI>().DisableState(PlayerStateUI.StateType.Warning);
                    fortriggergameobject4.GetComponent<PlayerStateUI>().DisableState(PlayerStateUI.StateType.Eye);
                    fortriggergameobject4.GetComponent<PlayerStateUI>().DisableState(PlayerStateUI.StateType.Ear);
                }
            }
            else if (name == "Trigger19")//4=>2
            {
                // Floor 4 back to 2. It re-enables the ObjectActive that Trigger18 disabled and
                // restores the monster volumes as Trigger21 does.
                if (GameManager.instance.FloorState == 4)
                {
                    GameManager.instance.FloorState = 2;
                    Setfm(transform, fortriggergameobject, fortriggergameobject2, 0.5f, 0.5f, true, FadeManager.funcname.TrickLoading, FadeManager.function.Play);
                    fortriggergameobject.SetActive(false);
                    StopCoroutine("DecreaseSelreliaSound");
                    fortriggergameobject5.GetComponent<ObjectActive>().enabled = true;
                    fortriggergameobject3.GetComponent<AudioSource>().volume = 1;
                    fortriggergameobject3.transform.Find("hor_mon_1.1").gameObject.GetComponent<AudioSource>().volume = 1;
                    fortriggergameobject3.transform.Find("hor_mon_1.1").gameObject.GetComponent<TriggerControl>().fortriggergameobject.GetComponent<AudioSource>().volume = 0.5f;
                    fortriggergameobject3.transform.Find("hor_mon_1.1").gameObject.GetComponent<TriggerControl>().fortriggergameobject2.GetComponent<AudioSource>().volume = 1;
                }
            }
            else if (name == "Trigger09") //왼쪽쳐다봐
            {
                isUsed = true;
                pc.enabled = false;
                // Sets a single shared flag in GameManager.isTrigger; other code can read index 7
                // to tell that this event has happened.
                GameManager.instance.isTrigger[7] = true;
                // Turns off LookStart on the MouseLook in slot 2 as the cut scene begins.
                fortriggergameobject2.GetComponent<MouseLook>().LookStart = false;
                fortriggergameobject5.SetActive(false);
                fortriggergameobject4.GetComponent<AudioSource>().Play();
                Arrayobj[0].GetComponent<AudioSource>().Play();
                GameManager.instance.csn = GameManager.CutSceneName.Library;
                // Uses one-second fades, slower than the 0.5 s floor changes, with CutSceneCamera
                // as the function fm runs.
                Setfm(transform, fortriggergameobject, fortriggergameobject2, 1, 1, true, FadeManager.funcname.CutSceneCamera, FadeManager.function.Play);
            }
            else if (name == "Trigger10")  //티셔츠확인
            {
                // Swaps slot 1 for slot 2 once, with no animation.
                isUsed = true;
                fortriggergameobject.SetActive(false);
                fortriggergameobject2.SetActive(true);
            }
            else if (name == "Trigger11")  //CCTV활성화
            {
                isUsed = true;
                fortriggergameobject.GetComponent<Animation>().Play();
            }
            else if (name == "Trigger13")  //CCTV활성화
            {
                isUsed = true;
                // The Animator's isDrop parameter and gravity are set together, so the drop
                // animation plays while the body falls.
                fortriggergameobject.GetComponent<Animator>().SetBool("isDrop", true);
                fortriggergameobject.GetComponent<Rigidbody>().useGravity = true;
            }
            else if (name == "Trigger14")  //광고판 떨어지기 전 맵핵
            {
                isUsed = true;
                // Disables the PlayerController found on slot 2 instead of pc. It also writes fm
                // directly instead of calling Setfm, so the fade times and targetPos left by the
                // previous fade stay in use.
                fortriggergameobject2.GetComponent<PlayerController>().enabled = false;
                GameManager.instance.csn = GameManager.CutSceneName.Gym;
                fm.isStart = true;
                fm.func_n = FadeManager.funcname.CutSceneCamera;
                fm.func = FadeManager.function.Play;
            }
            else if (name == "Trigger15")  //광고판 떨어지기
            {
                isUsed = true;
                // Marks the TriggerControl on the falling object as used, so any enter branch on
                // that object never runs afterwards.
                fortriggergameobject.GetComponent<TriggerControl>().isUsed = true;
                fortriggergameobject.GetComponent<Rigidbody>().useGravity = true;
                fortriggergameobject.GetComponent<Rigidbody>().isKinematic = false;
                fortriggergameobject.GetComponent<Animator>().SetBool("isDrop", true);
            }
            else if (name == "Trigger16")  //체육관 입장
            {
                // One write on entry; OnTriggerStay keeps setting the same value while the player
                // is inside.
                GameManager.instance.GymOnPlayer = true;
            }
            else if (name == "Trigger17")  //체육관 퇴장
            {
                GameManager.instance.GymOnPlayer = false;
            }
            else if (name == "Trigger24")  //미션요구
            {
                // Trigger24 to Trigger29 run the same call, and each uses up only its own trigger,
                // so the lab mission text is shown again once per trigger the player crosses.
                isUsed = true;
                MissionControl mC = GetComponent<MissionControl>();
                mC.MissionScripts.MissionText("3. Bloodstained Laboratory", false, mC.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
            }
            else if (name == "Trigger25")  //미션요구
            {
                isUsed = true;
                MissionControl mC = GetComponent<MissionControl>();
                mC.MissionScripts.MissionText("3. Bloodstained Laboratory", false, mC.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
            }
            else if (name == "Trigger26")  //미션요구
            {
                isUsed = true;
                MissionControl mC = GetComponent<MissionControl>();
                mC.MissionScripts.MissionText("3. Bloodstained Laboratory", false, mC.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
            }
            else if (name == "Trigger27")  //미션요구
            {
                isUsed = true;
                MissionControl mC = GetComponent<MissionControl>();
                mC.MissionScripts.MissionText("3. Bloodstained Laboratory", false, mC.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
            }
            else if (name == "Trigger28")  //미션요구
            {
                isUsed = true;
                MissionControl mC = GetComponent<MissionControl>();
                mC.MissionScripts.MissionText("3. Bloodstained Laboratory", false, mC.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
            }
            else if (name == "Trigger29")  //미션요구
            {
                isUsed = true;
                MissionControl mC = GetComponent<MissionControl>();
                mC.MissionScripts.MissionText("3. Bloodstained Laboratory", false, mC.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
            }
            else if (name == "Trigger30")  //미션요구
            {
                isUsed = true;
                MissionControl mC = GetComponent<MissionControl>();
                // Re-shows the gym mission with false and a title that differs from the two
                // Trigger31 shows.
                mC.MissionScripts.MissionText("4.Abnormality Gym", false, mC.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
            }
            else if (name == "Trigger31")  //미션요구
            {
                isUsed = true;
                MissionControl mC = GetComponent<MissionControl>();
                // Same language choice as Trigger01, here opening chapter 4.
                if (PlayerPrefs.GetString("Language") == "ENGLISH")
                    mC.MissionScripts.MissionText("4.Damped Gym", true, mC.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
                else
                    mC.MissionScripts.MissionText("4.기분나쁜 강당", true, mC.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);

                GameManager.instance.chapterName = 4;
            }
            else if (name=="Trigger32" && GameManager.instance.USBCount>=3 ) //마지막 쿠키
            {
                pc.enabled = false;
                GameManager.instance.csn = GameManager.CutSceneName.Exit;
                fm.func_n = FadeManager.funcname.CutSceneCamera;
                fm.func = FadeManager.function.Play;
                fm.isStart = true;
            }
            else if (name == "Trigger33")
            {
                // Trigger33 and Trigger34 set floors 6 and 5 on every entry, with no check of the
                // current floor.
                GameManager.instance.FloorState = 6;
            }
            else if (name == "Trigger34")
            {
                GameManager.instance.FloorState = 5;
            }
            else if (name == "Trigger35")
            {
                isUsed = true;
                pc.enabled = false;
                // MinHoStart is raised before the PrisonOut cut scene is chosen and fm is told to
                // start.
                GameManager.instance.MinHoStart = true;
                GameManager.instance.csn = GameManager.CutSceneName.PrisonOut;
                fm.func_n = FadeManager.funcname.CutSceneCamera;
                fm.func = FadeManager.function.Play;
                fm.isStart = true;
            }
            else if(name == "Trigger36")
            {
                isUsed = true;
                // Plays the slot 1 sound and shows the prison mission text, once only.
                fortriggergameobject.GetComponent<AudioSource>().Play();
                MissionControl mC = GetComponent<MissionControl>();
                mC.MissionScripts.MissionText("6.Damp Subterranean Prison", false, mC.TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
            }
            else if (name == "GameClear")  //엔딩컷시작
            {
                pc.enabled = false;
                // Pushes the fog end distance to 100 before the ending cut scene.
                RenderSettings.fogEndDistance = 100;
                Arrayobj[3].SetActive(false);
				fortriggergameobject.SetActive(true);
				fortriggergameobject2.SetActive(true);
				fortriggergameobject4.SetActive(true);
				// Calls WaterCheck.OutWater on slot 5 before deactivating it; GameClear2 calls it
				// after deactivating instead.
				fortriggergameobject5.GetComponent<WaterCheck> ().OutWater ();
				fortriggergameobject5.SetActive(false);

                Arrayobj[0].SetActive(false);
                Arrayobj[4].SetActive(false);
                Arrayobj[5].SetActive(false);
                Arrayobj[6].SetActive(false);
                Arrayobj[1].GetComponent<Camera>().enabled = false;
                Arrayobj[2].GetComponent<Camera>().enabled = false;
                fm.tempcolor = new UnityEngine.Color(255f, 255f, 255f, 0f);
                GameManager.instance.csn = GameManager.CutSceneName.GameClear;
                fm.FadeOutTime = 5f;
                fm.FadeInTime = 1f;
                // These fade times and FadeStopTime of 5 stay on fm, because no code here restores
                // them.
                fm.FadeStopTime = 5f;
                fm.func = FadeManager.function.Play;
                fm.func_n = FadeManager.funcname.EndSceneCamera;
                fm.isStart = true;
            }
            else if (name == "GameClear2")  //엔딩컷시작2
            {
                // Same ending setup as GameClear, except slot 4 is left inactive and Arrayobj 3 to
                // 6 are switched off before the slots are changed.
                pc.enabled = false;
                RenderSettings.fogEndDistance = 100;


                Arrayobj[3].SetActive(false);
                Arrayobj[4].SetActive(false);
                Arrayobj[5].SetActive(false);
                Arrayobj[6].SetActive(false);

                fortriggergameobject.SetActive(true);
                fortriggergameobject2.SetActive(true);
                fortriggergameobject5.SetActive(false);
				fortriggergameobject5.GetComponent<WaterCheck> ().OutWater ();
                Arrayobj[0].SetActive(false);
                Arrayobj[1].GetComponent<Camera>().enabled = false;
                Arrayobj[2].GetComponent<Camera>().enabled = false;
                fm.tempcolor = new UnityEngine.Color(255f, 255f, 255f, 0f);
                GameManager.instance.csn = GameManager.CutSceneName.GameClear;
                fm.FadeOutTime = 5f;
                fm.FadeInTime = 1f;
                fm.FadeStopTime = 5f;
                fm.func = FadeManager.function.Play;
                fm.func_n = FadeManager.funcname.EndSceneCamera;
                fm.isStart = true;
            }
            else if (name == "Trigger50")  //인형놓기 트리거
            {
                // Needs item 31 in the inventory; without it the trigger stays armed for a later
                // entry.
                if (inv.CheckItemIDInventory(31))
                {
                    GameManager.instance.dollStart = 2;
                    isUsed = true;
                    fortriggergameobject.GetComponent<Animator>().SetInteger("dollState", 2);
                    fortriggergameobject.transform.position = fortriggergameobject2.transform.position;
                    // The doll's scale doubles each time this branch runs, and isUsed limits it to
                    // one run.
                    fortriggergameobject.transform.localScale *= 2f;
                }
            }
            else if (name == "Trigger51") //까마귀활성화
            {
                // Runs on every entry, and every Arrayobj entry must carry a CrowControl. A null
                // entry or a missing component throws and leaves the crows after it disabled.
                for (int i = 0; i < Arrayobj.Length; i++)
                {
                    Arrayobj[i].GetComponent<CrowControl>().enabled = true;
                }
            }
            else if (name == "Trigger52") //xroom 입장
            {
                isUsed = true;
                GameManager.instance.isXRoomStart = true;
                // HP is set to 20 on entry and again as the last fade starts in XRoomStart.
                pc.HP = 20;
                // An open door plays its close animation and is locked; a door already shut is
                // only locked, and its Functions component plays the audio.
                if (fortriggergameobject.GetComponent<DynamicObject>().isOpen)
                {
                    fortriggergameobject.GetComponent<Animation>().Play("tapedoor_close");
                    fortriggergameobject.GetComponent<DynamicObject>().isOpen = false;
                    fortriggergameobject.GetComponent<DynamicObject>().isUnlocked = false;
                    fortriggergameobject.GetComponent<DynamicObject>().useType = DynamicObject.type.Locked;
                }
                else
                {
                    fortriggergameobject.GetComponent<DynamicObject>().isUnlocked = false;
                    fortriggergameobject.GetComponent<DynamicObject>().useType = DynamicObject.type.Locked;
                    fortriggergameobject.GetComponent<Functions>().anotheraudiplay();
                }
                // The coroutine is owned by this component; it unlocks the same door when it ends.
                StartCoroutine(XRoomStart());
            }
            else if (name == "Trigger82")
            {
                GameManager.instance.FloorState = 7;
            }
            else if (name == "Trigger83")
            {
                GameManager.instance.FloorState = 7;
            }
            else if (name == "Trigger84")
            {
                fortriggergameobject.GetComponent<MinhoAI>().PlayerInWater();
            }
        }
    }

    /// <summary>
    /// Plays this object's own AudioSource, then starts an fm fade with the Empty function and
    /// reveals the next Arrayobj entry. The length check skips the reveal once xroomI passes the
    /// end, but the index still advances.
    /// </summary>
    public void XroomFade(float fadeouttime,float fadeinttime)
    {
		GetComponent<AudioSource> ().Play ();
		fm.FadeOutTime = fadeouttime;
        fm.FadeInTime = fadeinttime;
        fm.func = FadeManager.function.Empty;
        fm.isStart = true;
        if (Arrayobj.Length > xroomI)
        {
            Arrayobj[xroomI].SetActive(true);
        }
        xroomI++;
    }

    /// <summary>
    /// Makes 29 XroomFade calls, so Arrayobj entries 0 to 28 are revealed in order, and each wait
    /// is a little longer than the two times passed, for example 0.5 + 1 = 1.5 s against a 1.6 s
    /// wait. The waits shrink from 1.6 s to 0.05 s, then one long fade covers the scene swap and
    /// the teleport.
    /// </summary>
    IEnumerator XRoomStart()
    {
        // Blur stays on the main camera for the whole sequence and is turned off only at the end.
        Camera.main.gameObject.GetComponent<Blur>().enabled = true;
        //==========포탈어 등장
        XroomFade(0.5f, 1);
        yield return new WaitForSeconds(1.6f);
        XroomFade(0.5f, 1);
        yield return new WaitForSeconds(1.6f);
        XroomFade(0.5f, 1);
        yield return new WaitForSeconds(1.6f);
        XroomFade(0.5f, 0.5f);
        yield return new WaitForSeconds(1.1f);
        XroomFade(0.5f, 0.5f);
        yield return new WaitForSeconds(1.1f);
        XroomFade(0.5f, 0.5f);
        yield return new WaitForSeconds(1.1f);
        XroomFade(0.3f, 0.2f);
        yield return new WaitForSeconds(0.7f);
        XroomFade(0.3f, 0.2f);
        yield return new WaitForSeconds(0.7f);
        XroomFade(0.3f, 0.2f);
        yield return new WaitForSeconds(0.7f);
        XroomFade(0.2f, 0.2f);
        yield return new WaitForSeconds(0.5f);
        XroomFade(0.2f, 0.2f);
        yield return new WaitForSeconds(0.5f);
        XroomFade(0.2f, 0.2f);
        yield return new WaitForSeconds(0.5f);
        XroomFade(0.1f, 0.1f);
        yield return new WaitForSeconds(0.3f);
        XroomFade(0.1f, 0.1f);
        yield return new WaitForSeconds(0.3f);
        XroomFade(0.1f, 0.1f);
        yield return new WaitForSeconds(0.3f);
        XroomFade(0.1f, 0.1f);
        yield return new WaitForSeconds(0.3f);
        XroomFade(0.1f, 0.1f);
        yield return new WaitForSeconds(0.3f);
        XroomFade(0.1f, 0.1f);
        yield return new WaitForSeconds(0.3f);

        XroomFade(0.07f, 0.07f);
        yield return new WaitForSeconds(0.2f);
        XroomFade(0.07f, 0.07f);
        yield return new WaitForSeconds(0.2f);
        XroomFade(0.07f, 0.07f);
        yield return new WaitForSeconds(0.2f);
        XroomFade(0.05f, 0.05f);
        yield return new WaitForSeconds(0.15f);
        XroomFade(0.05f, 0.05f);
        yield return new WaitForSeconds(0.15f);
        XroomFade(0.05f, 0.05f);
        yield return new WaitForSeconds(0.15f);

        XroomFade(0.03f, 0.03f);
        yield return new WaitForSeconds(0.1f);
        XroomFade(0.03f, 0.03f);
        yield return new WaitForSeconds(0.1f);
        XroomFade(0.03f, 0.03f);
        yield return new WaitForSeconds(0.1f);
        XroomFade(0.01f, 0.01f);
        yield return new WaitForSeconds(0.05f);

        // FadeStopTime is saved, set to 3 s for the long final fade, and restored 7.5 s later.
        float fadeTempstopTime = fm.FadeStopTime;
        fm.FadeStopTime = 3f;
        XroomFade(1f, 10);
        pc.HP = 20;
        yield return new WaitForSeconds(2.5f);
        // Entry 27, revealed during the ramp, and slot 5 are hidden, and slot 3 is shown, 2.5 s
        // into the final fade.
        Arrayobj[27].SetActive(false);
        fortriggergameobject5.SetActive(false);
        fortriggergameobject3.SetActive(true);
        fortriggergameobject4.SetActive(false);
        yield return new WaitForSeconds(5f);
        fm.FadeStopTime = fadeTempstopTime;
        Arrayobj[28].GetComponent<AudioSource>().Stop();
        // The player is moved to entry 29's position after the sound on entry 28, revealed by the
        // last XroomFade, is stopped.
        pc.gameObject.transform.position = Arrayobj[29].transform.position;
        Arrayobj[30].GetComponent<AudioSource>().Play();
        // Unlocks the door that the Trigger52 branch locked, letting the player leave.
        fortriggergameobject.GetComponent<DynamicObject>().UnlockDoor();
        yield return new WaitForSeconds(5f);
        Camera.main.gameObject.GetComponent<Blur>().enabled = false;
        yield return null;
    }

    /// <summary>
    /// Starting from 1, each step subtracts 0.1 and applies the level, then waits t seconds. After
    /// about ten steps the loop ends near 0, and AudioSource.volume clamps any small negative
    /// result to 0.
    /// </summary>
    IEnumerator DecreaseSelreliaSound(float t)
    {
        vol = 1;
        while (vol > 0)
        {
            vol -= 0.1f;
            fortriggergameobject3.GetComponent<AudioSource>().volume = vol;
            fortriggergameobject3.transform.Find("hor_mon_1.1").gameObject.GetComponent<AudioSource>().volume = vol;
            // The two extra sources come from the slots of the TriggerControl on the hor_mon_1.1
            // child, the same four that the floor-2 entries restore.
            fortriggergameobject3.transform.Find("hor_mon_1.1").gameObject.GetComponent<TriggerControl>().fortriggergameobject.GetComponent<AudioSource>().volume = vol;
            fortriggergameobject3.transform.Find("hor_mon_1.1").gameObject.GetComponent<TriggerControl>().fortriggergameobject2.GetComponent<AudioSource>().volume = vol;
            yield return new WaitForSeconds(t);
        }
    }

    /// <summary>
    /// The threshold is inclusive: 0.6 sets blood on this object's CameraBloodEffect and activates
    /// slot 2 of the first TriggerControl on this object, while 0.61 sets it on slot 3's effect and
    /// starts a 0.5 s out, 1.5 s hold, 0.5 s in fade.
    /// </summary>
    public void SetbloodAmount(float bloodamount)
    {
        if(bloodamount <= 0.6f)
        {
            GetComponent<CameraBloodEffect>().bloodAmount = bloodamount;
            GetComponent<TriggerControl>().fortriggergameobject2.SetActive(true);
        }
        else
        {
            GetComponent<TriggerControl>().fortriggergameobject3.GetComponent<CameraBloodEffect>().bloodAmount = bloodamount;
            // This fade goes through the FadeManager on inv's GameObject, not through fm.
            inv.GetComponent<FadeManager>().func = FadeManager.function.Empty;
            inv.GetComponent<FadeManager>().FadeOutTime = 0.5f;
            inv.GetComponent<FadeManager>().FadeStopTime = 1.5f;
            inv.GetComponent<FadeManager>().FadeInTime = 0.5f;
            inv.GetComponent<FadeManager>().isStart = true;
        }
    }
}
