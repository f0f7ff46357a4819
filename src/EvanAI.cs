/*
 * Drives a NavMeshAgent enemy that patrols random points and, while EvanBool is set, chases the
 * player. Update runs only while the agent is enabled: TracePlayer chooses the destination, then
 * AttackPlayer shows the object in front of the player once it is within attack range. The trigger
 * callbacks set and clear isDetected and reset the patrol state. HitDuring restores the agent
 * speed and picks a random hit animation state.
 */
using UnityEngine;
using UnityEngine.AI;

public class EvanAI : MonoBehaviour
{
  [System.Serializable]
  public class DetectDistance
  {
    [Header("플레이어를 공격하는 최대거리")]
    public float AttackPlayerDistance;
    [Header("목적지에 도달하는 인식거리")]
    public float ArriveDistance;
    [Header("다시 돌아오는 에반 속도")]
    public float EvanSpeed;
  }

  [System.Serializable]
  public class DetectObject
  {
    [Header("플레이어")]
    public GameObject Player;
    [Header("플레이어 앞에 붙어있는 거머리")]
    public GameObject LeechFrontOfPlayer;
    [Header("순환하는 포지션")]
    public Transform[] CyclePos = new Transform[6];
  }

  [System.Serializable]
  public class DetectSound
  {
    [Header("AI 오디오 컴포넌트")]
    public AudioSource AiAudio;
    [Header("천장에 떨어질때 나는 오디오 소리")]
    public AudioClip DropSound;
    [Header("AI 발소리 클립")]
    public AudioClip[] footstep = new AudioClip[2];
  }

  Animator anim;

  NavMeshAgent nma;

  [HideInInspector]
  public bool isNav;
  
  Vector3 TempPos;

  [Header("플레이어 인식")]
  public DetectDistance Dist = new DetectDistance();
  public DetectObject Dobj = new DetectObject();
  public DetectSound Dsnd = new DetectSound();

  public PlayerStateUI psui;

  /// <summary>
  /// Set only when the player enters the trigger on floor state 3, and cleared when the player
  /// leaves.
  /// </summary>
  bool isDetected;

  public bool EvanBool;

  /// <summary>
  /// Keeps the chase sound from restarting every frame; it is cleared when the enemy gets back to
  /// its patrol point or the player leaves the trigger.
  /// </summary>
  bool sounded;

  [HideInInspector]
  public int PosMaxValue;

    // Start is called before the first frame update
    void Start()
    {
     // The patrol array length is the exclusive upper bound for Random.Range, so the chosen index
     // runs from 0 to Length − 1.
     PosMaxValue = Dobj.CyclePos.Length;
    anim = GetComponent<Animator>();
    nma = GetComponent<NavMeshAgent>();

    }

    // Update is called once per frame
    void Update()
    {
      if(GetComponent<NavMeshAgent>().enabled)
      {

        TracePlayer();
        AttackPlayer();

      }
    }

    void AttackPlayer()
    {

    if (EvanBool)
    {
      if (Vector3.Distance(transform.position, Dobj.Player.transform.position) <= Dist.AttackPlayerDistance)
      {
        Dobj.LeechFrontOfPlayer.SetActive(true);

      }

    }

  }

    void TracePlayer()
    {

    if (EvanBool)
    {

      // With the flashlight on, the enemy chases whether or not the player is detected, sets the
      // player's HP to 60 every frame and shows the warning and eye states.
      if (GameManager.instance.isFlashLightOn)
      {
        Dobj.Player.GetComponent<PlayerController>().HP = 60;
        psui.EnableState(PlayerStateUI.StateType.Warning);

        psui.EnableState(PlayerStateUI.StateType.Eye);

        nma.destination = Dobj.Player.transform.position;

        if (!sounded)
        {

          Dsnd.AiAudio.Play();
        }

        sounded = true;

      }
      else if (GetComponent<NavMeshAgent>().enabled)
      {

        // Without the flashlight, a chase needs both detection and an active patrol; OnTriggerExit
        // clears isNav, so on the next frame the !isNav branch picks a new patrol point.
        if (isNav && isDetected )
        {
          Dobj.Player.GetComponent<PlayerController>().HP = 60;
          psui.EnableState(PlayerStateUI.StateType.Warning);

          psui.EnableState(PlayerStateUI.StateType.Eye);

          nma.destination = Dobj.Player.transform.position; //쫓아갑니다.

          if (!sounded)
          {

            Dsnd.AiAudio.Play();
          }

          sounded = true;


        }

        // After a chase, the enemy heads back to the last saved point, which TempPos still holds
        // because chasing does not change it, and goes back to patrolling once it reaches it.
        if (isNav && !isDetected)
        {
          psui.DisableState(PlayerStateUI.StateType.Eye);
          nma.destination = TempPos;
        if (Vector3.Distance(transform.position, TempPos) <= Dist.ArriveDistance) //만약 저장한 위치에 도달하면
        {
          isNav = false;
          sounded = false;
        }


        }

        if (!isNav)
        {
          // Any CyclePos index can come up, including the one just reached.
          int Rnd = UnityEngine.Random.Range(0, PosMaxValue);

          TempPos = Dobj.CyclePos[Rnd].position;
          nma.destination = TempPos;
          isNav = true;
        }


      }
    }
    else
    {
      // When EvanBool is false the enemy only patrols, and while the player is inside the trigger
      // it does not take a new target even when it arrives.
      if (isNav && !isDetected && Vector3.Distance(transform.position, TempPos) <= Dist.ArriveDistance) //만약 저장한 위치에 도달하면
      {
        isNav = false;

      }

      if (!isNav)
      {
        int Rnd = UnityEngine.Random.Range(0, PosMaxValue);

        TempPos = Dobj.CyclePos[Rnd].position;
        nma.destination = TempPos;
        isNav = true;
      }

    }


  }


  void OnTriggerEnter(Collider other)
  {
    // Detection counts only on floor state 3, while leaving the trigger resets the state on any
    // floor.
    if (other.CompareTag("Player") && GameManager.instance.FloorState == 3)
    {

      isDetected = true;

      psui.EnableState(PlayerStateUI.StateType.Warning);
    }

  }

  void OnTriggerExit(Collider other)
  {
    if (other.CompareTag("Player"))
    {
      psui.DisableState(PlayerStateUI.StateType.Warning);
      psui.DisableState(PlayerStateUI.StateType.Eye);

      isDetected = false;
      isNav = false;
      sounded = false;
    }
  }

  public void HitDuring()
  {

    // Range(0, 3) gives 0, 1 or 2 for the HitState parameter.
    int Rnd = Random.Range(0, 3);

    GetComponent<NavMeshAgent>().speed = Dist.EvanSpeed;
    GetComponent<Animator>().SetInteger("HitState", Rnd);
    GetComponent<Animator>().SetBool("isWalk", true);
    GetComponent<Animator>().SetBool("isHit", false);


  }




}
