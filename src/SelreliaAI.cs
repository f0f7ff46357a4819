/*
 * Drives a monster through a NavMeshAgent and an Animator using three string states: Normal
 * patrols random CyclePos points, Detect walks to a heard object or player, and Trace follows the
 * player. Each frame, Update first lets SetAlState act on the current state, then runs
 * floor-specific hearing and sight checks. These checks may change the state, raise Warning and
 * Ear indicators on PlayerStateUI, lower the player's HP and control the chase music. Arriving or
 * losing the player disables the agent for a three-second pause before it returns to Normal. On
 * the second floor, a 20-second give-up timer and a stuck check also reset the monster.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class SelreliaAI : MonoBehaviour
{
    private NavMeshAgent SelreliaNav;
    private Animator SelreliaAni;
    /// <summary>
    /// Current target: a patrol point, the position of a heard object or of the player, or the
    /// player's last followed position; the arrival checks in SetAlState measure against it.
    /// </summary>
    private Vector3 TempPos;
    [HideInInspector]
    public bool SelreliaIsInRoom;
    [HideInInspector]
    public int PosMaxValue;
    public GameObject[] doors2F;
    /// <summary>
    /// True once the current state's destination has been issued; clearing it makes SetAlState
    /// choose or send a new destination on the next frame.
    /// </summary>
    public bool isNav;
    public PlayerStateUI psui;
    /// <summary>
    /// Counts the three-second pause after arriving or losing the player; the Detect and Trace
    /// branches share it.
    /// </summary>
    private float timer;
    float resetTimer;
    private Vector3 lastCheckedPosition;
    /// <summary>
    /// Starts at 0, so on the first non-chase frame the clamped volume is already below 0.1 and the
    /// value is reset to 1.
    /// </summary>
    private float TraceVolume;
    private int ReSetCount;
    private bool ReSetChk;
    public float tempDetectDistance;
    /// <summary>
    /// Seconds spent with SelreliaDetect false; at 10 it turns hearing and sight back on.
    /// </summary>
    private float hearingPauseTime;
    /// <summary>
    /// Gate for the third-floor AI: only a 3FSelrelia with this set runs its checks.
    /// </summary>
    public bool SelreliaBool;
    /// <summary>
    /// Holds Normal, Detect or Trace; the branches compare it with Equals or ==, so the spelling
    /// must match exactly.
    /// </summary>
    public string SelreliaState;

    /// <summary>
    /// Seconds spent in Trace; any frame in another state resets it to 0.
    /// </summary>
    float giveuptimer;
    /// <summary>
    /// Defaults to false, so on the second floor hearing and sight stay off for the first 10
    /// seconds of updates.
    /// </summary>
    private bool SelreliaDetect;

    /// <summary>
    /// While this is true, SetAlState re-sends the patrol point to the agent every frame; Detect
    /// and Trace clear it.
    /// </summary>
    public bool SelreliaGoIng;

    [System.Serializable]
    public class DetectDistance
    {
        /// <summary>
        /// Also the OverlapSphere radius for hearing. A heard object is dropped only beyond this
        /// radius plus 1, and SetPlayerHeart uses it as the outer edge of its HP cap band.
        /// </summary>
        [Header("소리감지 최대거리")]
        public float SoundDetectDistance;     //소리감지 최대 거리
        [Header("쫓아오는 최대거리")]
        public float TraceDetectDistance;     // 쫓아오는 최대거리
        /// <summary>
        /// Inside this distance, and outside a room, the monster traces without needing sound;
        /// SetPlayerHeart's band starts 5 units beyond it.
        /// </summary>
        [Header("근접을 인식하는 최대거리")]
        public float ClosePlayerDistance;     // 근접을 인식하는 최대거리
        /// <summary>
        /// Checked in SoundDetecting: reaching it swaps this monster for SelreliaFrontOfPlayer.
        /// </summary>
        [Header("플레이어를 공격하는 최대거리")]
        public float AttackPlayerDistance;    // 플레이어를 공격할 최대거리
        /// <summary>
        /// Arrival radius against TempPos for the Normal, Detect and Trace pauses.
        /// </summary>
        [Header("목적지에 도달하는 인식거리")]
        public float ArriveDistance;          // 목적지에 도달했다고 인식되는 거리
        /// <summary>
        /// SetSpeed applies both speeds, and each one also picks a breathing clip when it is at
        /// most 1.5 or at least 3.
        /// </summary>
        [Header("다시 돌아오는 뛰는 속도")]
        public float BackRunSpeed;      //뛸때 속도
        [Header("다시 돌아오는 걷는 속도")]
        public float BackWalkSpeed;     //걸을때 속도
    }
    public DetectDistance Dist = new DetectDistance();
    [System.Serializable]
    public class DetectObject
    {
        [Header("플레이어")]
        public GameObject Player;           //인식되는 플레이어 (게임오브젝트)
        [Header("플레이어 앞에 붙어있는 알렉스")]
        public GameObject SelreliaFrontOfPlayer;
        /// <summary>
        /// Filled by SoundDetecting; each entry's ObjectManager.isCall stays true while it is
        /// listed, so an object is added only once.
        /// </summary>
        [Header("애니메이션을 인식할 게임 오브젝트 리스트"), Tooltip("값을 넣어줄 필요는 없음")]
        [HideInInspector]
        public List<GameObject> GetObj = new List<GameObject>();    //인식되는 게임오브젝트 리스트
        /// <summary>
        /// Every element must be assigned, since any index can be drawn.
        /// </summary>
        [Header("순환하는 포지션")]
        public Transform[] CyclePos = new Transform[6];             //순환할 포지션의 위치
    }
    public DetectObject Dobj = new DetectObject();
    [System.Serializable]
    public class DetectSound
    {
        [Header("AI 오디오 컴포넌트")]
        public AudioSource AiAudio;      //AI의 소리
        [Header("추적모드 BGM 오디오 컴포넌트")]
        public AudioSource TraceBGMAudio;//추적모드의 BGM 컴포넌트
        [Header("AI가 소리지르는 오디오 컴포넌트")]
        public AudioSource SelreliaGoAudio;  //AI가 소리지르는 사운드 컴포넌트
        [Header("AI가 숨쉬는 오디오 컴포넌트")]
        public AudioSource SelreliaBreathingAudio;  //AI가 숨 쉬는 소리 컴포넌트
        [Header("추격 브금 클립")]
        public AudioClip TraceBGMClip;      //추적모드의 BGM
        [Header("AI 발소리 클립")]
        public AudioClip[] footstep = new AudioClip[2];        //AI의 발소리(순차적)
        [Header("AI 숨소리 클립")]
        public AudioClip[] Breathing = new AudioClip[2];       //AI의 숨소리(순차적)
    }
    public DetectSound Dsnd = new DetectSound();
    
    /// <summary>
    /// Starting in Normal with isNav false makes the first SetAlState pick a random patrol point.
    /// </summary>
    void Start()
    {
        SelreliaState = "Normal";
        SelreliaNav = GetComponent<NavMeshAgent>();
        SelreliaAni = GetComponent<Animator>();
        tempDetectDistance = Dist.TraceDetectDistance;
        isNav = false;
        PosMaxValue = Dobj.CyclePos.Length;

        // lastCheckedPosition holds the position from the last stuck check, starting here.
        lastCheckedPosition = transform.position;
    }
    /// <summary>
    /// Counts stuck checks: each check adds one if the monster is within 0.25 of lastCheckedPosition and
    /// subtracts one otherwise; above 2 it forces navigation back on and returns to "Normal".
    /// </summary>
    void ReSetSelrelia()
    {
        resetTimer += Time.deltaTime;

        if(ReSetChk == true)
        {
            if (Vector3.Distance(transform.position,lastCheckedPosition) < 0.25f)
            {
                ReSetChk = false;
                ReSetCount += 1;
            }else
            {
                ReSetChk = false;
                // Moving lowers the count below zero, so after four moving checks (-4) it takes
                // seven stuck checks in a row to pass 2.
                ReSetCount -= 1;
            }
            lastCheckedPosition = transform.position;


        }
        // The count starts again after a reset, so the reset runs once each time it passes 2.
        if (ReSetCount > 2)
        {
            // Clearing isNav, with the state back at Normal and the agent enabled, makes
            // SetAlState pick a new patrol point on the next frame.
            SelreliaNav.enabled = true;
            SelreliaNav.speed = 1f;
            SelreliaState = "Normal";
            isNav = false;
            ReSetChk = false;
            ReSetCount = 0;
            // The bool stays true until the next stuck check, so the Animator sees the reset.
            SelreliaAni.SetBool("isReSet", true);
        }

        // Every 5 seconds the next frame's check compares the position with the last one.
        if (resetTimer >= 5f)
        {
            resetTimer = 0f;
            ReSetChk = true;
            SelreliaAni.SetBool("isReSet", false);
        }
    }

    void Update() //알렉스가 세가지 상태일 때, 보이스 인식 범위에 오브젝트가 들어가면 리스트에 넣어줌
    {
        // SelreliaGoBack skips exactly one frame of AI work and is then cleared.
        if(GameManager.instance.SelreliaGoBack == false)//층수 나눠서 집계하기
        {
            // Only objects tagged AI run; the floor and name checks below choose which monster is
            // active.
            if (gameObject.tag == "AI")
            {
                // SetAlState runs before the detection calls, so a state they set in this frame is
                // acted on in the next frame.
                SetAlState();//플레이어의 상태에 따라 알렉스의 상태를 결정

                if (GameManager.instance.FloorState == 2)
                {
                    if (gameObject.name == "2FSelrelia")
                    {
                        // On the second floor, hearing and sight wait for SelreliaDetect, which
                        // GiveUpSelrelia sets again 10 seconds after a give-up.
                        if (SelreliaDetect == true)
                        {
                            SoundDetecting(); //소리를 인식
                            SearchForPlayer();//직접 인식
                        }
                       
                        SetPlayerHeart();//플레이어의 심박수 조절
                        SetTraceSound();//추격시 사운드 조절
                        // Give-up and stuck reset run only for the second-floor monster; the
                        // third-floor one has neither.
                        GiveUpSelrelia();
                        ReSetSelrelia();
                    }
                }
                else if(GameManager.instance.FloorState == 3)
                {
                    if (gameObject.name == "3FSelrelia" && SelreliaBool == true)
                    {
                        SoundDetecting(); //소리를 인식
                        SearchForPlayer();//직접 인식
                        SetPlayerHeart();//플레이어의 심박수 조절
                        SetTraceSound();//추격시 사운드 조절
                    }
                }

            }
        }
        else
        {
            GameManager.instance.SelreliaGoBack = false;
        }
    }

    /// <summary>
    /// The chase music plays at full volume; outside a chase it fades by 0.2 per second and stops
    /// below 0.1, when the volume resets to 1.
    /// </summary>
    void SetTraceSound()
    {
        if (SelreliaState.Equals("Trace"))
        {
            TraceVolume = 1f;
            Dsnd.TraceBGMAudio.volume = TraceVolume;
            // The isPlaying check keeps the track from restarting on each frame of the chase.
            if (!Dsnd.TraceBGMAudio.isPlaying)
            {
                Dsnd.TraceBGMAudio.Play();
            }
        }
        else
        {
            // From 1, the volume takes 4.5 seconds (0.9 / 0.2) to reach 0.1.
            TraceVolume -= Time.deltaTime / 5f;
            Dsnd.TraceBGMAudio.volume = TraceVolume;
            if (Dsnd.TraceBGMAudio.volume <= 0.1f)
            {
                Dsnd.TraceBGMAudio.Stop();
                TraceVolume = 1f;
            }
        }
    }
    void SetAlState()
    {
        if(SelreliaGoIng == true)
        {
            // The agent's target is TempPos raised 3 on y, set every frame while patrolling.
            SelreliaNav.destination = new Vector3(TempPos.x, TempPos.y + 3, TempPos.z);
        }

        if (SelreliaState.Equals("Normal"))
        {
            psui.DisableState(PlayerStateUI.StateType.Ear);
            if (isNav)
            {
                // Arrival only clears isNav, so the next frame draws a new random point, which may
                // be the same one.
                if (Vector3.Distance(transform.position, TempPos) <= Dist.ArriveDistance)
                {
                    SelreliaGoIng = false;
                    isNav = false;
                }
            }
            else
            {
                // A disabled agent gets no new patrol point; ReSetSelrelia and SetNav(1) turn it
                // back on.
                if(SelreliaNav.enabled == true)
                {
                    int randomindex = Random.Range(0, PosMaxValue);
                    TempPos = Dobj.CyclePos[randomindex].position;
                    SelreliaGoIng = true;
                    isNav = true;
                }
            }
        }

        if (SelreliaState.Equals("Detect"))//소리로 인식했을 때, 소리나는 곳(임시포지션)으로 이동
        {
            SelreliaGoIng = false;
            psui.EnableState(PlayerStateUI.StateType.Warning);
            psui.EnableState(PlayerStateUI.StateType.Ear);

            // SoundDetecting clears isNav on each new sound, so the destination below is re-sent
            // toward the newest TempPos.
            if (isNav)
            {
                if (Vector3.Distance(transform.position, TempPos) <= Dist.ArriveDistance)
                {
                    // timer grows only while the monster is within ArriveDistance; after more than
                    // 3 seconds there, the state returns to Normal with isCrawl set.
                    SelreliaNav.enabled = false;
                    SelreliaAni.SetBool("isDetect", false);
                    SelreliaAni.SetBool("isNormal", true);
                    SelreliaAni.SetBool("isCrawl", false);
            
                    timer += Time.deltaTime;
                    if (timer > 3f)
                    {
                        timer = 0f;
                        isNav = false;
                        SelreliaState = "Normal";
                        SelreliaAni.SetBool("isDetect", false);
                        SelreliaAni.SetBool("isNormal", true);
                        SelreliaAni.SetBool("isCrawl", true);
                    }
                }
            }
            else
            {
                if (SelreliaNav.enabled == true)
                {
                    SelreliaNav.destination = new Vector3(TempPos.x, TempPos.y + 3, TempPos.z);
                    isNav = true;
                }
            }
        }
        else if (SelreliaState.Equals("Trace"))
        {
            SelreliaGoIng = false;
            psui.EnableState(PlayerStateUI.StateType.Warning);
            psui.EnableState(PlayerStateUI.StateType.Ear);

            if (isNav)
            {
                // While the player is inside TraceDetectDistance, the agent's destination follows
                // the player each frame; the second-floor monster also stores that position in
                // TempPos as the last followed position.
                if (Vector3.Distance(transform.position, Dobj.Player.transform.position) <= Dist.TraceDetectDistance)
                {
                    if (GameManager.instance.FloorState == 2 || gameObject.name == "DEMOALEX")
                    {
                        if (SelreliaNav.enabled == true)
                        {
                            TempPos = Dobj.Player.transform.position;
                            SelreliaNav.destination = TempPos;
                        }
                    }else if (gameObject.name == "3FSelrelia")
                    {
                        if (SelreliaNav.enabled == true)
                        {
                            SelreliaNav.destination = Dobj.Player.transform.position;
                        }
                    }
                    else //2층에는 3층알렉스 없음
                    {
                        // Any other object, off the second floor and not named DEMOALEX or
                        // 3FSelrelia, stops and waits 3 seconds before going back to Normal.
                        psui.DisableState(PlayerStateUI.StateType.Warning);
                        psui.DisableState(PlayerStateUI.StateType.Ear);
                        SelreliaNav.enabled = false;
                        SelreliaAni.SetBool("isDetect", false);
                        SelreliaAni.SetBool("isNormal", true);
                        SelreliaAni.SetBool("isCrawl", false);

                        timer += Time.deltaTime;
                        if (timer > 3f)
                        {
                            timer = 0f;
                            isNav = false;
                            SelreliaState = "Normal";
                            SelreliaAni.SetBool("isDetect", false);
                            SelreliaAni.SetBool("isNormal", true);
                            SelreliaAni.SetBool("isCrawl", true);
                        }
                    }
                }
                else
                {
                    // On the third floor, losing range stops the monster at once. If it is also
                    // within ArriveDistance of TempPos, timer is added twice per frame and the
                    // wait shortens to about 1.5 seconds.
                    if (GameManager.instance.FloorState == 3)
                    {
                        psui.DisableState(PlayerStateUI.StateType.Warning);
                        psui.DisableState(PlayerStateUI.StateType.Ear);
                        SelreliaNav.enabled = false;
                        SelreliaAni.SetBool("isDetect", false);
                        SelreliaAni.SetBool("isNormal", true);
                        SelreliaAni.SetBool("isCrawl", false);

                        timer += Time.deltaTime;
                        if (timer > 3f)
                        {
                            timer = 0f;
                            isNav = false;
                            SelreliaState = "Normal";
                            SelreliaAni.SetBool("isDetect", false);
                            SelreliaAni.SetBool("isNormal", true);
                            SelreliaAni.SetBool("isCrawl", true);
                        }
                    }
                    // Otherwise the monster keeps heading to the last TempPos and pauses there for
                    // 3 seconds before going back to Normal.
                    if (Vector3.Distance(transform.position, TempPos) <= Dist.ArriveDistance)
                    {
                        SelreliaNav.enabled = false;
                        SelreliaAni.SetBool("isDetect", false);
                        SelreliaAni.SetBool("isNormal", true);
                        SelreliaAni.SetBool("isCrawl", false);

                        timer += Time.deltaTime;
                        if (timer > 3f)
                        {
                            timer = 0f;
                            isNav = false;
                            SelreliaState = "Normal";
                            SelreliaAni.SetBool("isDetect", false);
                            SelreliaAni.SetBool("isNormal", true);
                            SelreliaAni.SetBool("isCrawl", true);
                        }
                    }
                }
            }//nav
        }//else if
    }
    /// <summary>
    /// Collects sounding objects near the monster and picks one as a Detect target, then checks
    /// whether the player is heard, and finally hands off to SelreliaFrontOfPlayer at attack range.
    /// </summary>
    void SoundDetecting()
    {
        //소리 리스트 만들어주기
        Collider[] hitcollider =
            Physics.OverlapSphere(transform.position, Dist.SoundDetectDistance);

        for (int i = 0; i < hitcollider.Length; i++)
        {
            // Candidates need an Animation and an ObjectManager whose isCall is false; setting
            // isCall marks them as listed.
            if (hitcollider[i].gameObject.GetComponent<Animation>() &&
                hitcollider[i].gameObject.GetComponent<ObjectManager>() && 
                hitcollider[i].gameObject.GetComponent<ObjectManager>().isCall == false)
            {
                hitcollider[i].gameObject.GetComponent<ObjectManager>().isCall = true;
                Dobj.GetObj.Add(hitcollider[i].gameObject);
            }
        }

        //소리 리스트의 첫번째 녀석을 목적지로 설정
        for (int i = 0; i < Dobj.GetObj.Count; i++)
        {
            // Destroyed objects compare false here and are skipped, though they stay in the list.
            if (Dobj.GetObj[i])
            {
                //소리가 들리는 도구 거리 유지
                if (Vector3.Distance(transform.position, Dobj.GetObj[i].transform.position)
                    >= Dist.SoundDetectDistance + 1f)
                {
                    // An object leaves only once it is a full unit beyond the hearing radius. The
                    // break ends the scan after RemoveAt, so at most one object leaves per frame
                    // and no index is skipped.
                    Dobj.GetObj[i].GetComponent<ObjectManager>().isCall = false;
                    Dobj.GetObj.RemoveAt(i);
                    break;
                }

                //소리가 가까워짐에 따라서 태그변경
                float dist = Vector3.Distance(transform.position, Dobj.GetObj[i].transform.position);
                // Objects closer than 5 units are NotReady and cannot start Detect: at 4.9 units a
                // playing animation is ignored, while at 5 it counts.
                if(dist >= 5f)
                {
                    if (Dobj.GetObj[i].GetComponent<CustomTag>())
                    {
                        Dobj.GetObj[i].GetComponent<CustomTag>().Tag = "Ready";
                    }
                }else if(dist < 5f)
                {
                    if (Dobj.GetObj[i].GetComponent<CustomTag>())
                    {
                        Dobj.GetObj[i].GetComponent<CustomTag>().Tag = "NotReady";
                    }
                }

                //들릴 수 있는 거리 내에서, 도구 애니메이션이 플레이중일 때 경고모드 갱신~
                if (dist <= Dist.SoundDetectDistance &&
                    Dobj.GetObj[i].GetComponent<Animation>().isPlaying && SelreliaIsInRoom == false 
                    && Dobj.GetObj[i].GetComponent<CustomTag>() && Dobj.GetObj[i].GetComponent<CustomTag>().Tag == "Ready")
                {
                    // Each matching object overwrites TempPos, so the last match in list order
                    // becomes the target; clearing isNav makes SetAlState send it on the next
                    // frame.
                    psui.EnableState(PlayerStateUI.StateType.Warning);
                    psui.EnableState(PlayerStateUI.StateType.Ear);

                    SelreliaAni.SetBool("isDetect", true);
                    SelreliaAni.SetBool("isNormal", false);
                    SelreliaAni.SetBool("isCrawl", false);
                    SelreliaState = "Detect";
                    TempPos = Dobj.GetObj[i].GetComponent<Transform>().position;
                    Dsnd.SelreliaGoAudio.Play();
                    isNav = false;
                }
            }
        }
        //어느 정도 근접하면 나를 인식
        if (Vector3.Distance(transform.position, Dobj.Player.transform.position) 
            <= Dist.SoundDetectDistance)
        {
            psui.EnableState(PlayerStateUI.StateType.Warning);
            // The player is heard only while its AudioSource plays and PlayerController.state is
            // 0, and never during a Trace.
            if (Dobj.Player.GetComponent<AudioSource>().isPlaying &&
                !SelreliaState.Equals("Trace") && Dobj.Player.GetComponent<PlayerController>().state == 0)
            {
                psui.EnableState(PlayerStateUI.StateType.Warning);
                psui.EnableState(PlayerStateUI.StateType.Ear);

                SelreliaAni.SetBool("isDetect", true);
                SelreliaAni.SetBool("isNormal", false);
                SelreliaAni.SetBool("isCrawl", false);
                SelreliaState = "Detect";
                TempPos = Dobj.Player.transform.position;
                if (!Dsnd.SelreliaGoAudio.isPlaying)
                    Dsnd.SelreliaGoAudio.Play();
                isNav = false;
            }
        }
        else
        {
            // Outside hearing range both indicators are cleared, even if an object set them
            // earlier in this call.
            psui.DisableState(PlayerStateUI.StateType.Warning);
            psui.DisableState(PlayerStateUI.StateType.Ear);
        }
        //스니치 등장 (일정 거리내에서 플레이어 일때)
        if (Vector3.Distance(transform.position, Dobj.Player.transform.position)
            <= Dist.AttackPlayerDistance)
        {
            // Destroy takes effect at the end of the frame, so the remaining calls in this Update
            // still run.
            Dobj.SelreliaFrontOfPlayer.SetActive(true);
            Destroy(gameObject);
        }
        
    }
    /// <summary>
    /// Lowers the player's HP by distance. With SoundDetectDistance 20 and ClosePlayerDistance 3,
    /// for example, HP above 60 is cut to 60 anywhere between 8 and 20 units.
    /// </summary>
    void SetPlayerHeart()
    {
        //일정 거리 내에 심박수 조절
        if (Vector3.Distance(transform.position, Dobj.Player.transform.position)
            <= Dist.SoundDetectDistance
            && Vector3.Distance(transform.position, Dobj.Player.transform.position)
            > Dist.ClosePlayerDistance + 5
            && Dobj.Player.GetComponent<PlayerController>().HP > 60)
        {
            psui.EnableState(PlayerStateUI.StateType.Warning);
            Dobj.Player.GetComponent<PlayerController>().HP = 60;
        }

        if(Vector3.Distance(transform.position, Dobj.Player.transform.position) 
            <= Dist.TraceDetectDistance)
        {
            // Runs after the cap and sets HP to 20 every frame inside TraceDetectDistance,
            // overriding the 60.
            Dobj.Player.GetComponent<PlayerController>().HP = 20;
        }
    }

    /// <summary>
    /// Second-floor give-up: a Trace longer than 20 seconds halts the agent. At 23 seconds the
    /// monster returns to Normal and clears SelreliaDetect, which mutes hearing and sight for the
    /// next 10 seconds.
    /// </summary>
    void GiveUpSelrelia()
    {
        if(SelreliaDetect == false)
        {
            hearingPauseTime += Time.deltaTime;
            if (hearingPauseTime >= 10f)
            {
                SelreliaDetect = true;
                hearingPauseTime = 0f;
            }
        }

        if (SelreliaState == "Trace")
        {
            giveuptimer += Time.deltaTime;
            if (giveuptimer >= 20f)
            {
                psui.DisableState(PlayerStateUI.StateType.Ear);
                SelreliaNav.enabled = false;
                SelreliaAni.SetBool("isDetect", false);
                SelreliaAni.SetBool("isNormal", true);
                SelreliaAni.SetBool("isCrawl", false);

                if (giveuptimer >= 23f)
                {
                    SelreliaDetect = false;
                    isNav = false;
                    SelreliaState = "Normal";
                    SelreliaAni.SetBool("isDetect", false);
                    SelreliaAni.SetBool("isNormal", true);
                    SelreliaAni.SetBool("isCrawl", true);
                }

            }
        }
        else
        {
            // Any frame outside Trace restarts the 20-second count.
            giveuptimer = 0f;
        }

    }

    /// <summary>
    /// Two routes lead to Trace: a player whose AudioSource plays within TraceDetectDistance, or
    /// any player within ClosePlayerDistance outside a room, which also raises DangerState.
    /// </summary>
    void SearchForPlayer()
    {   //플레이어가 일정 거리 내에 뛰어다니면 인식
        if(Vector3.Distance(transform.position, Dobj.Player.transform.position)
            <= Dist.TraceDetectDistance
            && Dobj.Player.GetComponent<AudioSource>().isPlaying &&
            Dobj.Player.GetComponent<PlayerController>().state == 0)
        {
            psui.EnableState(PlayerStateUI.StateType.Warning);
            psui.EnableState(PlayerStateUI.StateType.Ear);

            SelreliaAni.SetBool("isDetect", true);
            SelreliaAni.SetBool("isNormal", false);
            SelreliaAni.SetBool("isCrawl", false);
            SelreliaState = "Trace";
            if (!Dsnd.SelreliaGoAudio.isPlaying)
                Dsnd.SelreliaGoAudio.Play();
            // Setting isNav true lets the Trace branch of SetAlState follow the player on the next
            // frame.
            isNav = true;
        }

        if(Vector3.Distance(transform.position, Dobj.Player.transform.position) 
            <= Dist.ClosePlayerDistance && GameManager.instance.isInRoom == false)
        {
            psui.DangerState(PlayerStateUI.StateType.Warning);
            psui.DangerState(PlayerStateUI.StateType.Ear);

            SelreliaAni.SetBool("isDetect", true);
            SelreliaAni.SetBool("isNormal", false);
            SelreliaAni.SetBool("isCrawl", false);
            SelreliaState = "Trace";
            if (!Dsnd.SelreliaGoAudio.isPlaying)
                Dsnd.SelreliaGoAudio.Play();
            isNav = true;
        }
    }

    /// <summary>
    /// Sets the agent speed from Dist for Run or Walk; for any other string only the DEMOALEX
    /// override applies. Breathing restarts only for speeds of at most 1.5 (Run only) or at least
    /// 3, so speeds in between keep the current clip, and DEMOALEX always ends at 6.
    /// </summary>
    public void SetSpeed(string state)//알렉스의 속도 조절
    {
        if(state == "Run")
        {
            if (Dist.BackRunSpeed <= 1.5f)
            {
                Dsnd.SelreliaBreathingAudio.Stop();
                Dsnd.SelreliaBreathingAudio.clip = Dsnd.Breathing[0];
                Dsnd.SelreliaBreathingAudio.Play();
            }
            else if (Dist.BackRunSpeed >= 3f)
            {
                Dsnd.SelreliaBreathingAudio.Stop();
                Dsnd.SelreliaBreathingAudio.clip = Dsnd.Breathing[1];
                Dsnd.SelreliaBreathingAudio.Play();
            }
            SelreliaNav.speed = Dist.BackRunSpeed;
        }
        else if(state == "Walk")
        {
            if (Dist.BackWalkSpeed <= 1.5f)
            {
            }
            else if (Dist.BackWalkSpeed >= 3f)
            {
                Dsnd.SelreliaBreathingAudio.Stop();
                Dsnd.SelreliaBreathingAudio.clip = Dsnd.Breathing[1];
                Dsnd.SelreliaBreathingAudio.Play();
            }
            SelreliaNav.speed = Dist.BackWalkSpeed;
        }

        if(gameObject.name == "DEMOALEX")
        {
            SelreliaNav.speed = 6.0f;
        }
    }

	/// <summary>
	/// 1 enables the agent; every other value disables it.
	/// </summary>
	public void SetNav(int s)
	{
		if(s == 1){
			SelreliaNav.enabled = true;
		}else{
			Debug.Log("AA");
			SelreliaNav.enabled = false;
		}
	}
	
    /// <summary>
    /// i indexes footstep, so it is 0 or 1 with the default array size. When a Functions component
    /// is present, it plays its extra audio only in Normal and only while that audio is idle.
    /// </summary>
    public void SelreliaFootStep(int i)
    {
        Dsnd.AiAudio.clip = Dsnd.footstep[i];
        Dsnd.AiAudio.Play();
        if (GetComponent<Functions>())
        {
            Functions functions = GetComponent<Functions>();
            if (!functions.anotherAudio.isPlaying)
            {
                if (SelreliaState == "Normal")
                {
                    functions.AnotherAudioArrayPlay();
                }
            }
        }
    }
    /// <summary>
    /// While the monster is inside an OptimizeActive trigger, the door obstacles are off so the
    /// agent can path through them; leaving the trigger turns them back on.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("OptimizeActive"))
        {
            for (int i = 0; i < doors2F.Length; i++)
            {
                doors2F[i].GetComponent<NavMeshObstacle>().enabled = false;
            }
            SelreliaIsInRoom = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("OptimizeActive"))
        {
            for (int i = 0; i < doors2F.Length; i++)
            {
                doors2F[i].GetComponent<NavMeshObstacle>().enabled = true;
            }
            SelreliaIsInRoom = false;
        }
    }
}
