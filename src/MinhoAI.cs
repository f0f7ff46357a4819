/*
 * Drives a NavMeshAgent enemy through three states: Normal walks the CyclePos waypoints in turn,
 * Detect walks to the player's current position, and Trace does the same while the chase music
 * plays. Each frame, while the agent is enabled, Update calls DetectPlayer, then CycleMinHoAI,
 * then SetTraceSound. DetectPlayer changes ds from attack range, from comparing floorstate with
 * GameManager.instance.FloorState, and from the player's sound. CycleMinHoAI sets the destination
 * and the player's status icons for that state, and SetTraceSound plays or fades the chase track.
 * Entering Detect or Trace writes a fixed HP value to the player and sets animator bools.
 */
using UnityEngine;
using UnityEngine.AI;

public class MinhoAI : MonoBehaviour
{
    /// <summary>
    /// Inspector groups of distances and speeds, scene references, and audio. The nested classes
    /// are [System.Serializable], so Unity shows and saves their fields.
    /// </summary>
    public DetectDistance Dist = new DetectDistance();
    public DetectObject Dobj = new DetectObject();
    public DetectSound Dsnd = new DetectSound();

    public enum DetectState { Normal, Detect, Trace };    //노말, 추격범위, 추격모드 enum
    /// <summary>
    /// Written by DetectPlayer and PlayerInWater, and read by CycleMinHoAI, SetTraceSound and
    /// Shout. Because it is public, the Inspector or other scripts can also set it.
    /// </summary>
    public DetectState ds;
    /// <summary>
    /// Index of the waypoint in Dobj.CyclePos that the patrol is heading to. It wraps to 0 after
    /// the last waypoint.
    /// </summary>
    public int PosNum;
    private Animator anim;
    private NavMeshAgent nma;
    /// <summary>
    /// Set only by OnTriggerEnter from door tags. It stays 0 until a door trigger is touched, and
    /// DetectPlayer compares it with GameManager.instance.FloorState.
    /// </summary>
    private int floorstate;
    [HideInInspector]
    public bool isNav;
    /// <summary>
    /// Last destination given to the agent. The Normal arrival test measures against this point.
    /// </summary>
    private Vector3 TempPos;
    /// <summary>
    /// Set on entering Trace, and by Shout in Trace. No code here clears it, and isMissionChk shows
    /// its text only while it is true.
    /// </summary>
    private bool isDetected;
    private float backWalkspeed;
    private float backRunspeed;
    /// <summary>
    /// Starts at 0. It is set to 1 during Trace and falls by half a unit per second otherwise.
    /// </summary>
    private float TraceVolume;
    /// <summary>
    /// Starts at 0, so MinHoRunStep plays footstep indices 1,2,3,4,5, then 2,3,4,5 repeating.
    /// </summary>
    private int runValue;
    public PlayerStateUI psui;
    void Start()
    {
        anim = GetComponent<Animator>();
        nma = GetComponent<NavMeshAgent>();
        // The speeds are copied once here, so Dist speed values changed after Start never reach
        // SetSpeed or Idle.
        backWalkspeed = Dist.BackWalkSpeed;
        backRunspeed = Dist.BackRunSpeed;
    }
    void Update()
    {
        //추가. 민호AI 이동시키는 케이스
        if (GetComponent<NavMeshAgent>().enabled)
        {
            // Detection runs first, so steering and music act on the state chosen in the same
            // frame.
            DetectPlayer();
            CycleMinHoAI();
            SetTraceSound();
        }
    }
    void SetTraceSound()
    {
        if (ds == DetectState.Trace) {
            // A chase always plays at full volume, also when it begins during a fade; starting
            // only when not already playing never restarts it every frame.
            TraceVolume = 1;
            Dsnd.TraceBGMAudio.volume = TraceVolume;
            if (!Dsnd.TraceBGMAudio.isPlaying) {
                Dsnd.TraceBGMAudio.Play();
            }
        }
        else
        {
            // From volume 1 this reaches the 0.1 cut-off after (1 - 0.1) / 0.5 = 1.8 seconds. The
            // track then stops and the volume goes back to 1 for the next chase.
            TraceVolume -= Time.deltaTime / 2;
            Dsnd.TraceBGMAudio.volume= TraceVolume;
            if (Dsnd.TraceBGMAudio.volume <= 0.1f) {
                Dsnd.TraceBGMAudio.Stop();
                TraceVolume = 1;
            }
        }
    }
    public void SetSpeed(DetectState deS)
    {
        // Normal and Detect move at the walk speed, and Trace moves at the run speed.
        if (deS == DetectState.Normal || deS == DetectState.Detect)
            nma.speed = backWalkspeed;
        else
            nma.speed = backRunspeed;
    }
    public void NoSpeed()
    {
        nma.speed = 0;
    }
    void CycleMinHoAI()
    {
        // Besides steering, each state sets the three status icons: all off in Normal, and all on
        // in Detect and Trace.
        if (nma.enabled)
        {
            if (ds == DetectState.Normal)
            {
                psui.DisableState(PlayerStateUI.StateType.Warning);
                psui.DisableState(PlayerStateUI.StateType.Eye);
                psui.DisableState(PlayerStateUI.StateType.Ear);
                if (isNav == true)  //순찰 경로를 돌 수 있게 하는 케이스
                {
                    // Arrival is a straight-line distance test against TempPos, not a path check.
                    // With three waypoints, PosNum goes 0, 1, 2, 0. Clearing isNav makes the next
                    // tick issue the new waypoint.
                    if (Vector3.Distance(transform.position, TempPos) <= Dist.ArriveDistance)
                    {
                        if (PosNum < Dobj.CyclePos.Length - 1)
                        {
                            PosNum++;
                        }
                        else
                        {
                            PosNum = 0;
                        }
                        isNav = false;
                    }
                }
                else
                {
                    // A destination is issued only when isNav is false, so the path is not reset
                    // every frame during patrol.
                    TempPos = Dobj.CyclePos[PosNum].position;
                    nma.destination = TempPos;
                    isNav = true;
                    Debug.Log("위치재설정");
                }
            }
            else if (ds == DetectState.Detect)
            {
                psui.EnableState(PlayerStateUI.StateType.Warning);
                psui.EnableState(PlayerStateUI.StateType.Eye);
                psui.EnableState(PlayerStateUI.StateType.Ear);
                // Detect and Trace re-target the player every frame. Speed is not changed here, so
                // Detect keeps whatever speed DetectPlayer or the public speed methods last set.
                TempPos = Dobj.Player.transform.position;
                nma.destination = TempPos;
            }
            else if (ds == DetectState.Trace)
            {
                psui.EnableState(PlayerStateUI.StateType.Warning);
                psui.EnableState(PlayerStateUI.StateType.Eye);
                psui.EnableState(PlayerStateUI.StateType.Ear);
                isDetected = true; //fadeout 직전 미션텍스트 활성화 방지용
                TempPos = Dobj.Player.transform.position;
                nma.destination = TempPos;
            }
        }
    }
    public void PlayerInWater()
    {
        // Acts only during Trace. It writes 10 to the shared FloorState, and while that value
        // holds, DetectPlayer skips both floor branches and the sound check. Only the attack-range
        // test still runs.
        if (ds == DetectState.Trace)
        {
            GameManager.instance.FloorState = 10;
            psui.EnableState(PlayerStateUI.StateType.Warning);
            psui.EnableState(PlayerStateUI.StateType.Eye);
            psui.EnableState(PlayerStateUI.StateType.Ear);
            ds = DetectState.Normal;
            // The patrol aims at CyclePos[PosNum] again, not at the player's last position.
            isNav = false;
            anim.SetBool("isWalk", true);
            anim.SetBool("isShout", true);
            anim.SetBool("isTrace", false);
            Debug.Log("여긴가보오");
        }
    }
    public void Shout()
    {
        // Only the first matching branch runs. If the agent is disabled, the call only re-enables
        // it, which lets Update resume its per-frame work. In Normal the call only logs.
        if (!nma.enabled)
        {
            nma.enabled = true;
        }
        else if (ds == DetectState.Normal)
        {
            Debug.Log("노말");
        }
        else if (ds == DetectState.Detect)
        {
            anim.SetBool("isWalk", true);
            Debug.Log("감지");
        }
        else if (ds == DetectState.Trace)
        {
            isDetected = true;
            anim.SetBool("isWalk", false);
            anim.SetBool("isShout", true);
            anim.SetBool("isTrace", true);
            Debug.Log("추적");
        }
    }
    public void Idle()
    {
        // Restores walk speed, for example after NoSpeed or after the stop on entering Detect.
        nma.speed = backWalkspeed;
    }

    public void MinHoFootStep(int i)
    {
        // i must be a valid index into Dsnd.footstep.
        Dsnd.AiAudio.clip = Dsnd.footstep[i];
        Dsnd.AiAudio.Play();
    }

    public void MinHoRunStep()
    {
        // This cycle reaches index 5, so footstep needs at least six clips.
        if (runValue < 5) {
            runValue++;
            Dsnd.AiAudio.clip = Dsnd.footstep[runValue];
            Dsnd.AiAudio.Play();
        } else {
            runValue = 2;
            Dsnd.AiAudio.clip = Dsnd.footstep[runValue];
            Dsnd.AiAudio.Play();
        }
    }

    public void AudioPlay() {
        // Plays whichever AudioSource GetComponent returns first on this GameObject.
        GetComponent<AudioSource>().Play(); // 소리지르기 재생
    }

    void DetectPlayer()
    {
        // AI랑 플레이어와 일정 거리 이하면 바로 게임오버 ㅋㅋ
        if (Vector3.Distance(transform.position, Dobj.Player.transform.position) <= Dist.AttackPlayerDistance)
        {
            Debug.Log("game over.");

            // Destroy takes effect at the end of the frame, so the rest of this method still runs
            // in this call.
            Dobj.MinHoFrontOfPlayer.SetActive(true);
            Destroy(gameObject);
        }

        //같은 층에 있을때 감시
        if (GameManager.instance.FloorState == floorstate && GameManager.instance.FloorState != 10)
        {
            // Same floor, and FloorState is not 10.
            if (ds == DetectState.Normal)
            {
                // HP is assigned, not reduced, so entering Detect always leaves it at 60.
                Dobj.Player.GetComponent<PlayerController>().HP = 60;       //감지하고, 최초 1회만 피 깎기
                psui.EnableState(PlayerStateUI.StateType.Warning);
                psui.EnableState(PlayerStateUI.StateType.Eye);
                psui.EnableState(PlayerStateUI.StateType.Ear);
                ds = DetectState.Detect;
                // Detect starts with the agent stopped. Nothing in DetectPlayer or CycleMinHoAI
                // restores the speed; SetSpeed and Idle do.
                nma.speed = 0;
                anim.SetBool("isWalk", false);
                anim.SetBool("isShout", true);
                Debug.Log("minho : 나랑 같은 구역이군 헤헤");
            }
            else if (ds == DetectState.Detect)                    //추격범위에 들었다면,
            {
                if (Vector3.Distance(transform.position, Dobj.Player.transform.position) <= Dist.TraceDetectDistance)
                {
                    psui.EnableState(PlayerStateUI.StateType.Warning);
                    psui.EnableState(PlayerStateUI.StateType.Eye);
                    psui.EnableState(PlayerStateUI.StateType.Ear);
                    Dobj.Player.GetComponent<PlayerController>().HP = 20;       //추격하게 되었다면, 최초 1회 피 깎기
                    Debug.Log("플레이어가 근처에있따!");
                    ds = DetectState.Trace;
                    isDetected = true; //fadeout 직전 미션텍스트 활성화 방지용
                    // Entering Detect from Normal sets isWalk false, and leaving Trace sets it
                    // true. So this block only runs when Trace is re-entered after a fall back to
                    // Detect.
                    if (anim.GetBool("isWalk") == true)     //1회만 실행
                    {
                        anim.SetBool("isWalk", false);
                        anim.SetBool("isShout", true);
                        anim.SetBool("isTrace", true);
                    }
                }
            }
            else if (ds == DetectState.Trace)                           //추격모드에서 일정 거리 멀어지면, 추격 풀림.
            {
                // Trace starts within TraceDetectDistance but ends only at 2.5 units beyond it.
                // With a value of 10, the chase starts at 10 or less and stops at 12.5 or more, so
                // the state does not flip back and forth at one boundary.
                if (Vector3.Distance(transform.position, Dobj.Player.transform.position) >= Dist.TraceDetectDistance + 2.5f) //2.5f는 gap
                {
                    psui.EnableState(PlayerStateUI.StateType.Warning);
                    psui.EnableState(PlayerStateUI.StateType.Eye);
                    psui.EnableState(PlayerStateUI.StateType.Ear);
                    Debug.Log("좌표 설정");
                    ds = DetectState.Detect;
                    anim.SetBool("isWalk", true);
                    anim.SetBool("isShout", true);
                    anim.SetBool("isTrace", false);
                    isMissionChk();
                }
            }
        }
        //다른 층에 있을때
        else if (GameManager.instance.FloorState != 10)
        {
            // Different floor: in Normal, only ClosePlayerDistance can start a chase, and it goes
            // straight to Trace with the danger icon style.
            if (ds == DetectState.Normal)
            {
                if (Vector3.Distance(transform.position, Dobj.Player.transform.position) <= Dist.ClosePlayerDistance)
                {
                    psui.DangerState(PlayerStateUI.StateType.Warning);
                    psui.DangerState(PlayerStateUI.StateType.Eye);
                    psui.DangerState(PlayerStateUI.StateType.Ear);
                    Dobj.Player.GetComponent<PlayerController>().HP = 20;       //추격하게 되었다면, 최초 1회 피 깎기
                    Debug.Log("플레이어가 근처에있다");
                    ds = DetectState.Trace;
                    isDetected = true; //fadeout 직전 미션텍스트 활성화 방지용
                    anim.SetBool("isWalk", false);
                    anim.SetBool("isShout", true);
                    anim.SetBool("isTrace", true);
                }
            }
            // These are separate ifs, not else-if, so a state set by the block above is checked
            // again here in the same call. On another floor, Detect drops at once to Normal and
            // clears isNav, so the patrol restarts from CyclePos[PosNum].
            if (ds == DetectState.Detect)
            {
                psui.DisableState(PlayerStateUI.StateType.Warning);
                psui.DisableState(PlayerStateUI.StateType.Eye);
                psui.DisableState(PlayerStateUI.StateType.Ear);
                ds = DetectState.Normal;
                nma.speed = 0;
                isNav = false;
                anim.SetBool("isWalk", true);
                anim.SetBool("isTrace", false);
                anim.SetBool("isShout", false);
                Debug.Log("구역범위를 벗어났다.");

                isMissionChk();
            }
            // A Trace ending here falls to Detect, which the block above turns into Normal on the
            // next call if the floors still differ.
            if (ds == DetectState.Trace)                           //추격모드에서 일정 거리 멀어지면, 추격 풀림.
            {
                if (Vector3.Distance(transform.position, Dobj.Player.transform.position) >= Dist.TraceDetectDistance + 2.5f) //2.5f는 gap
                {
                    Debug.Log("추적범위밖이다");
                    ds = DetectState.Detect;
                    anim.SetBool("isWalk", true);
                    anim.SetBool("isShout", true);
                    anim.SetBool("isTrace", false);

                    isMissionChk();
                }
            }
        }
        // 공통 거리 비교
        if (Vector3.Distance(transform.position, Dobj.Player.transform.position) <= Dist.SoundDetectDistance) {
            if (Dobj.Player.GetComponent<AudioSource>().isPlaying == true && GameManager.instance.FloorState != 10)   // 공간적 상태가 물 속이 아닌 환경에서 소리 듣기
            {
                if (Dobj.Player.GetComponent<PlayerController>().state == 0) //걷지 않는 상태에서 소리를 들어야만 감지
                {
                    // The Warning and Ear icons turn on for any state that hears the player.
                    psui.EnableState(PlayerStateUI.StateType.Warning);
                    psui.EnableState(PlayerStateUI.StateType.Ear);
                    if (ds == DetectState.Normal)       // Normal 상태만 추적 가능
                    {
                        psui.DangerState(PlayerStateUI.StateType.Warning);
                        psui.DangerState(PlayerStateUI.StateType.Eye);
                        psui.DangerState(PlayerStateUI.StateType.Ear);
                        Dobj.Player.GetComponent<PlayerController>().HP = 20;       //추격하게 되었다면, 최초 1회 피 깎기
                        Debug.Log("플레이어가 근처에있다");
                        ds = DetectState.Trace;
                        isDetected = true; //fadeout 직전 미션텍스트 활성화 방지용
                        anim.SetBool("isWalk", false);
                        anim.SetBool("isShout", true);
                        anim.SetBool("isTrace", true);
                    }
                }
            }
        }
    }

    //floor자동체크
    private void OnTriggerEnter(Collider other)
    {
        // Door trigger tags set the floor number that DetectPlayer compares with FloorState. Other
        // tags leave it unchanged.
        if (other.CompareTag("DoorTypeC"))
        {
            floorstate = 6;
            Debug.Log(floorstate);
        }

        if (other.CompareTag("DoorTypeD"))
        {
            floorstate = 5;
            Debug.Log(floorstate);
        }
    }
    void isMissionChk()
    {
        // GetComponent must find a MissionControl on this same GameObject.
        if (isDetected == true) {
            MissionControl mc = GetComponent<MissionControl>();
            mc.MissionScripts.MissionText("6.Damp Subterranean Prison", false, mc.TextKeyValue, 2.3f, 1.7f);
        }
    }
    /// <summary>
    /// All values are world-unit distances or agent speeds. Every distance check here compares them
    /// with the straight-line distance between this object and the player.
    /// </summary>
    [System.Serializable]
    public class DetectDistance
    {
        [Header("쫓아오는 최대거리")]
        public float TraceDetectDistance;
        [Header("근접을 인식하는 최대거리")]
        public float ClosePlayerDistance;
        [Header("플레이어를 공격하는 최대거리")]
        public float AttackPlayerDistance;
        [Header("목적지에 도달하는 인식거리")]
        public float ArriveDistance;
        [Header("다시 돌아오는 걷는 속도")]
        public float BackWalkSpeed;
        [Header("다시 돌아오는 뛰는 속도")]
        public float BackRunSpeed;

        [Header("플레이어 소리 듣는 최대거리")]
        public float SoundDetectDistance;
    }

    /// <summary>
    /// CyclePos needs at least one Transform, because CycleMinHoAI indexes it with PosNum.
    /// </summary>
    [System.Serializable]
    public class DetectObject
    {
        [Header("플레이어")]
        public GameObject Player;
        [Header("플레이어 앞에 붙어있는 민호")]
        public GameObject MinHoFrontOfPlayer;
        [Header("순환하는 포지션")]
        public Transform[] CyclePos;
    }

    /// <summary>
    /// TraceBGMAudio is the source that SetTraceSound plays and fades, and AiAudio plays the
    /// footstep clips.
    /// </summary>
    [System.Serializable]
    public class DetectSound
    {
        [Header("AI 오디오 컴포넌트")]
        public AudioSource AiAudio;
        [Header("추적모드 BGM 오디오 컴포넌트")]
        public AudioSource TraceBGMAudio;
        [Header("AI가 소리지르는 오디오 컴포넌트")]
        public AudioSource SelreliaGoAudio;
        [Header("AI가 숨쉬는 오디오 컴포넌트")]
        public AudioSource SelreliaBreathingAudio;
        [Header("AI 발소리 클립")]
        public AudioClip[] footstep;
        [Header("추격 브금 클립")]
        public AudioClip TraceBGMClip;
        [Header("AI 숨소리 클립")]
        public AudioClip[] Breathing = new AudioClip[2];
    }
}
