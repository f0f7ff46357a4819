/*
 * Enemy that moves with a NavMeshAgent. While the agent is enabled it patrols random CyclePos
 * points each frame and chases the player when its isRun animator flag and GameManager.GymOnPlayer
 * are both set. Within AttackPlayerDistance it shows the leech in front of the player, turns off
 * the player's CharacterController and its own agent, which halts its Update logic. A collision
 * with a WaterOverKnee object sets isRun, re-enables the agent and makes its body kinematic.
 */
using UnityEngine;
using UnityEngine.AI;

public class LeechAI : MonoBehaviour
{
    private Animator anim;
    private NavMeshAgent nma;
    /// <summary>
    /// Current destination, either the player's last position or a patrol point.
    /// </summary>
    private Vector3 TempPos;

    public PlayerStateUI psui;

    /// <summary>
    /// True while a destination is set; false makes TracePlayer pick a new patrol point.
    /// </summary>
    public bool isNav = false;

    [System.Serializable]
    public class DetectDistance
    {
        [Header("플레이어를 공격하는 최대거리")]
        public float AttackPlayerDistance;        
        [Header("목적지에 도달하는 인식거리")]
        public float ArriveDistance;        
    }
    public DetectDistance Dist = new DetectDistance();

    [System.Serializable]
    public class DetectObject
    {        
        [Header("플레이어")]
        public GameObject Player;
        [Header("플레이어 앞에 붙어있는 거머리")]
        public GameObject LeechFrontOfPlayer;
        [Header("순환하는 포지션")]
        public Transform[] CyclePos = new Transform[4];
    }
    public DetectObject Dobj = new DetectObject();

    [System.Serializable]
    public class DetectSound
    {
        [Header("AI 발소리 클립")]
        public AudioClip[] footstep = new AudioClip[2];
        [Header("AI 오디오 컴포넌트")]
        public AudioSource AiAudio;
        [Header("천장에 떨어질때 나는 오디오 소리")]
        public AudioClip DropSound;
    }
    public DetectSound Dsnd = new DetectSound();

    void Start()
    {
        anim = GetComponent<Animator>();
        nma = GetComponent<NavMeshAgent>();    
    }
    
    void Update()
    {
        // With the agent off, after an attack or before touching WaterOverKnee, neither chasing
        // nor attacking runs.
        if(GetComponent<NavMeshAgent>().enabled == true)
        {
            TracePlayer();
            AttackPlayer();
        }        
    }

    void AttackPlayer()
    {
        if (Vector3.Distance(transform.position, Dobj.Player.transform.position) <= Dist.AttackPlayerDistance)
        {
            Dobj.LeechFrontOfPlayer.SetActive(true);
            // Turns off the CharacterController on the object referenced by the front leech's
            // TriggerControl.
            Dobj.LeechFrontOfPlayer.GetComponent<TriggerControl>().fortriggergameobject.GetComponent<CharacterController>().enabled = false;
            Dobj.LeechFrontOfPlayer.GetComponent<Rigidbody>().isKinematic = false;
            Dobj.LeechFrontOfPlayer.GetComponent<Animation>().Play();
            GetComponent<NavMeshAgent>().enabled = false;
        }
    }

    void TracePlayer()
    {
        if(GetComponent<NavMeshAgent>().enabled == true)
        {
            if (isNav)
            {
                // Chasing repeats each frame, so the destination follows the player and the
                // warning state stays on.
                if (anim.GetBool("isRun") == true && GameManager.instance.GymOnPlayer)
                {
                    psui.EnableState(PlayerStateUI.StateType.Warning);
                    TempPos = Dobj.Player.transform.position;
                    nma.destination = TempPos;
                }
            }

            // After the player leaves, the warning is cleared and the leech keeps going to TempPos
            // until within ArriveDistance of it, which also ends a patrol leg.
            if (isNav && !GameManager.instance.GymOnPlayer)
            {
                psui.DisableState(PlayerStateUI.StateType.Warning);
                if (Vector3.Distance(transform.position, TempPos) <= Dist.ArriveDistance)
                {
                    isNav = false;
                }
            }

            if (!isNav)
            {                
                // Integer Random.Range excludes 4, so one of indices 0 to 3 is picked and CyclePos
                // needs four entries.
                int i = Random.Range(0, 4);
                TempPos = Dobj.CyclePos[i].position;
                nma.destination = TempPos;
                isNav = true;
            }
        }
    }

    private void OnCollisionEnter(Collision collision) 
    {
        if(collision.collider.CompareTag("WaterOverKnee"))
        {
            anim.SetBool("isRun", true);
            nma.enabled = true;
            GetComponent<Rigidbody>().isKinematic = true;
        }
    }
}
