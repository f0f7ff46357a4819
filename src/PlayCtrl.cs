/*
 * Runs the first-person player. Update reads keys, shows or hides the UI canvases from flags in
 * GameManager, and stores movement input, the crouch flags and a jump request. FixedUpdate then
 * uses them in a fixed order, but only while GameManager.isPlayCtrl is true. The camera object
 * moves along the line between marker objects, both to crouch and to bob the head while moving,
 * and each low point of the bob plays a footstep clip. The clip set depends on whether the player
 * last entered an Outside or Inside tagged object. On start, if a load is pending, it restores a
 * saved pose and the quick-slot sprites from GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayCtrl : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake registers itself here, and Awake never replaces it, so a second
    /// PlayCtrl keeps running but cannot be reached through this field.
    /// </summary>
    public static PlayCtrl instancePlay;

    [Header("플레이어 오브젝트")]
    [Tooltip("플레이어 오브젝트. 로드할때 좌표값을 받는 용도로 사용된다.")]    public GameObject Player;

    // 수평, 수직 변수 선언.
    private float h;
    private float v;
    private float j; // 점프 변수
    private bool isJumping; // 점프를 하고있는지 상태변수
    /// <summary>
    /// Applied as a single impulse, so the upward speed gained is 3 divided by the Rigidbody mass.
    /// </summary>
    private float jumpPower = 3.0f; // 점프력

    public PlayerUI playerui = new PlayerUI();

    public ItemInventory iteminventory = new ItemInventory();
    public ForPlayer forplayer = new ForPlayer();
    public PlayerSound playersound = new PlayerSound();

    // Transform 컴포넌트를 담을 변수 선언.
    private Transform tr;
    /// <summary>
    /// Flipped by Tab and copied onto InventoryUI.enabled every frame.
    /// </summary>
    private bool isInventory;
    /// <summary>
    /// Units per second for normal movement: 2.0 at start, 5.0 while Shift is down and 2.5 after
    /// Shift is released; Walk ignores it while Ctrl is held.
    /// </summary>
    private float MoveSpeed;
    /// <summary>
    /// Speed, in units per second, at which the camera moves along CtrlDirVec while crouching or
    /// standing up.
    /// </summary>
    private float WakeSpeed;
    /// <summary>
    /// Phase timer of the head bob; CamShake advances it and sets it to fixed values when the
    /// camera hits a bound, which decides whether it dips or rises next.
    /// </summary>
    private float walktime;
    private AudioSource WalkSound;

    /// <summary>
    /// Normalized input from Update; x is strafe, y is forward and z stays 0.
    /// </summary>
    Vector3 moveInput;

    /// <summary>
    /// Unit vector from UpCam toward DownCam; adding it lowers the camera and subtracting it raises
    /// it.
    /// </summary>
    Vector3 CtrlDirVec;

    /// <summary>
    /// True while the camera is still moving down toward DownCam; Crouch clears it on arrival.
    /// </summary>
    bool isCrouch; // 앉을건지에 대한 bool 변수
    /// <summary>
    /// Follows whether Ctrl is held; it blocks speed changes, slows Walk to 0.8 and selects the
    /// crouched bob.
    /// </summary>
    bool isCrouchHeld; // 앉을건지에 대한 bool 변수2
    /// <summary>
    /// True from the moment the camera reaches DownCam until it is back at UpCam.
    /// </summary>
    bool isCrouched; // 앉을건지에 대한 bool 변수3
    /// <summary>
    /// True while the camera rises back to UpCam after Ctrl is released.
    /// </summary>
    bool isStandingUp; // 일어설건지에 대한 bool 변수

    [System.Serializable]
    public class PlayerUI
    {
        [Header("플레이어UI")]
        public Canvas InventoryUI;
        public Canvas EscUI;
        public Canvas GraphicUI;
        public Canvas GamePlayUI;
        public Canvas SoundUI;
    }
    /// <summary>
    /// ItemList and SpritelSlot are indexed by item type (only 0 and 1 are used here), while
    /// ImageSlot and UIitemSlot are indexed by position in GameManager.isItem.
    /// </summary>
    [System.Serializable]
    public class ItemInventory
    {
        [Header("아이템 정보가 담긴 배열들이다.")]
        [Tooltip("아이템 정보가 담긴 배열. 아이템을 먹었을때 Destroy할때 사용된다.")]        public GameObject[] ItemList = new GameObject[8];
        [Tooltip("Tab키를 눌렀을때 나오는 아이템 인벤토리창 슬롯번호. 아이템을 획득하면 지정된 슬롯에 아이템 이미지가 들어간다.")] public Image[] ImageSlot = new Image[8];
        [Tooltip("퀵슬롯에 나오는 아이템 슬롯번호.")]			public Image[] UIitemSlot = new Image[8];
        [Tooltip("아이템이미지가 담겨있는 배열. 이미지슬롯과 UI이미지슬롯에 들어갈때 사용된다.")]public Sprite[] SpritelSlot = new Sprite[8];
    }

    [System.Serializable]
    public class ForPlayer
    {
        [Header("플레이어 이동 및 충돌관련 호출 오브젝트들")]
        [Tooltip("플레이어가 보고있는 카메라 오브젝트")] 					public Camera view;
        [Tooltip("플레이어가 앉았을때 최저로 내려가는 높이조정 오브젝트")]	public GameObject DownCam;
        [Tooltip("플레이어가 일어섰을때 최대로 올라가는 높이조정 오브젝트")] 	public GameObject UpCam;
        [Tooltip("플레이어가 달릴때 흔들리는 카메라의 최저 높이조정 오브젝트")] public GameObject RunCam;
        [Tooltip("플레이어가 걸을때 흔들리는 카메라의 최저 높이조정 오브젝트")]	public GameObject WalkCam;
        [Tooltip("플레이어가 앉았거나 콜라이더 변경이 필요한 상황일때 호출할 오브젝트")]	public GameObject HandCollider;
        [Tooltip("플레이어가 앉아서 걸을때 흔들리는 카메라의 최저 높이조정 오브젝트")]	public GameObject CrouchWalkCam;
        /// <summary>
        /// Index of the next footstep clip, cycling from 0 to 5.
        /// </summary>
        public int WalkCount;
    }
    [System.Serializable]
    public class PlayerSound
    {
        /// <summary>
        /// 0 selects OutsideWalkSound and 1 selects InsideWalkSound; the collision and trigger
        /// handlers set it.
        /// </summary>
        public int WalkSoundState;
        [Header("발소리 및 플레이어 관련 사운드")]
        [Tooltip("건물 밖 걷는 사운드")] public AudioClip[] OutsideWalkSound = new AudioClip[6];
        [Tooltip("건물 안 걷는 사운드")] public AudioClip[] InsideWalkSound = new AudioClip[6];
    }


    private void Awake()
    {
        if (instancePlay == null)
        {
            instancePlay = this;
        }
    }


    // Start is called before the first frame update
    // 액터의 초기화를 담당. 게임이 시작했을때 작동하는 함수.
    void Start()
    {
        WalkSound = GetComponent<AudioSource>();

        // 변수들 초기화
        tr = GetComponent<Transform>();
        MoveSpeed = 2.0f;
        WakeSpeed = 2.0f;
        
        // Clearing isLoad keeps a later Start from applying the same saved pose again.
        if(GameManager.instance.isLoad) {
			Player.transform.position = GameManager.instance.PlayerPosition;
			Player.transform.rotation = GameManager.instance.PlayerRotation;
			GameManager.instance.isLoad = false;
			// Each isItem entry is a slot. Value 1 removes world item 0 and shows sprite 0 in slot
			// i, value 2 does the same with item 1, and other values leave the slot unchanged. For
			// isItem = [2, 1], slot 0 gets sprite 1 and slot 1 gets sprite 0.
			for(int i=0;i<GameManager.instance.isItem.Count; i++)
			{
				if(GameManager.instance.isItem[i] == 1)
				{
					Destroy(iteminventory.ItemList[0]);
					iteminventory.ImageSlot[i].sprite = iteminventory.SpritelSlot[0];
					iteminventory.UIitemSlot[i].sprite = iteminventory.SpritelSlot[0];
				}
				else if(GameManager.instance.isItem[i] == 2)
				{
					Destroy(iteminventory.ItemList[1]);
					iteminventory.ImageSlot[i].sprite = iteminventory.SpritelSlot[1];
					iteminventory.UIitemSlot[i].sprite = iteminventory.SpritelSlot[1];
				}
			}
		}
    }
    // Update is called once per frame
    void Update()
    {
        // Ctrl down starts lowering the camera in Crouch and blocks sprint changes through
        // isCrouchHeld; releasing it flips the flags to raise the camera back.
        if(Input.GetKeyDown(KeyCode.LeftControl)) {
            // Every Ctrl press marks the first tutorial step as done.
            GameManager.instance.tutorialsucess[0] = true;
            isStandingUp = false;
            isCrouch = true;
            isCrouchHeld = true;
        }

        if(Input.GetKeyUp(KeyCode.LeftControl)) {
            isStandingUp = true;
            isCrouch = false;
            isCrouchHeld = false;
        }

        // Shift is ignored while Ctrl is held; Walk does not use MoveSpeed then anyway.
        if(Input.GetKeyDown(KeyCode.LeftShift) && isCrouchHeld == false) {
            MoveSpeed = 5.0f;
        }
        if(Input.GetKeyUp(KeyCode.LeftShift) && isCrouchHeld == false) {
            MoveSpeed = 2.5f;
        }
  
        //--------인벤토리 호출--------//
        if(Input.GetKeyDown(KeyCode.Z)) {
            // Debug aid that logs each isItem value between start and end markers.
            Debug.Log("검사시작");
			for(int i=0;i<GameManager.instance.isItem.Count; i++)
			{
				Debug.Log(GameManager.instance.isItem[i]);
			}
            Debug.Log("검사종료");
        }
        
	
	if(Input.GetKeyDown(KeyCode.Tab)) {
		isInventory = !isInventory;
	}
	if(Input.GetKeyDown(KeyCode.Escape)) {
		GameManager.instance.isESC = !GameManager.instance.isESC;
	}
	// Each canvas is set from its flag every frame, so setting the GameManager flags alone is
	// enough to open or close a menu.
	if(isInventory == true) {
		playerui.InventoryUI.enabled = true;
	}
	else if(isInventory == false) {
		playerui.InventoryUI.enabled = false;
	}
	if(GameManager.instance.isESC == true) {
		playerui.EscUI.enabled = true;
	}
	else if(GameManager.instance.isESC == false) {
		playerui.EscUI.enabled = false;
	}
	
	if(GameManager.instance.isGraphic == true) {
		playerui.GraphicUI.enabled = true;
	}
	else if(GameManager.instance.isGraphic == false) {
		playerui.GraphicUI.enabled = false;
	}
	
	if(GameManager.instance.isControl == true) {
		playerui.GamePlayUI.enabled = true;
	}
	else if(GameManager.instance.isControl == false) {
		playerui.GamePlayUI.enabled = false;
	}
	
	if(GameManager.instance.isLanguage == true) {
		playerui.SoundUI.enabled = true;
	}
	else if(GameManager.instance.isLanguage == false) {
		playerui.SoundUI.enabled = false;
	}



        // Input 클래스의 GetAxis 함수를 이용해 수평, 수직 값(-1.0f ~ 0.0f ~ 1.0f)을 반환받음.
        // 키보드 입력값을 반환해 주는 함수.

        // 수평, 수직 값으로 실제 이동할 방향 벡터를 계산하기 위해 수평, 수직 값을 변수에 저장.
        h = Input.GetAxis("Horizontal"); // A to D
        v = Input.GetAxis("Vertical");  //W to S

        // h와 v로 이루어진 벡터값을 normalij해준다.
        Vector2 input = new Vector2(h,v);
        // Normalizing keeps diagonal speed equal to straight speed: h = 1, v = 1 becomes (0.707,
        // 0.707). It also scales a partial value such as (0.3, 0) up to (1, 0).
        input.Normalize();
        moveInput = input;

        Vector3 DownCamPos = forplayer.DownCam.GetComponent<Transform>().position;
        Vector3 UpCamPos = forplayer.UpCam.GetComponent<Transform>().position;

        // Only the direction is kept, so the distance between the markers does not change any
        // speed.
        CtrlDirVec = (DownCamPos - UpCamPos).normalized;

        //점프 코드
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Update only records the request; Jump applies it in a later FixedUpdate.
            isJumping = true; //param하나 true로 바꿔줌.
        }
    }

    /// <summary>
    /// Plays the next clip from the set chosen by WalkSoundState, then advances WalkCount and wraps
    /// 6 back to 0, so six steps cycle through clips 0 to 5. A state other than 0 or 1 replays the
    /// clip already set.
    /// </summary>
    void SetWalkSound() {
        if (playersound.WalkSoundState == 0) {
            WalkSound.clip = playersound.OutsideWalkSound[forplayer.WalkCount];
        }
        else if (playersound.WalkSoundState == 1) {
            WalkSound.clip = playersound.InsideWalkSound[forplayer.WalkCount];
        }
        forplayer.WalkCount++;
        WalkSound.Play();

        if (forplayer.WalkCount == 6) {
                forplayer.WalkCount = 0;
            }
    }
    /// <summary>
    /// Bobs the camera along CtrlDirVec while a movement key is held, in three modes: walking,
    /// running with Shift, and crouched with Ctrl. In each mode the camera idles, dips toward that
    /// mode's low marker, then rises to the top marker, with the phase kept in walktime.
    /// </summary>
    void CamShake() {
        if (!isCrouchHeld) {
            if(!isCrouched) {
            if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.S)) {
                    if(!Input.GetKey(KeyCode.LeftShift)) {
                    walktime += Time.smoothDeltaTime;
                        // Walking: nothing moves for the first second, the camera dips at 0.3
                        // units/s from 1.0 to 1.3 s, then rises at 0.7 units/s. The dip covers
                        // about 0.09 units, so if WalkCam is lower than that the camera turns back
                        // without reaching it and no step plays.
                        if (walktime >= 1.0f && walktime <= 1.3f) {
                            forplayer.view.GetComponent<Transform>().position += CtrlDirVec * 0.3f * Time.deltaTime;
                        }
                        else if (walktime > 1.3f) {
                            forplayer.view.GetComponent<Transform>().position -= CtrlDirVec * 0.7f * Time.deltaTime;
                        }
                        // Reaching the top resets the timer to 0, so the idle second comes before
                        // each dip.
                        if (forplayer.view.GetComponent<Transform>().position.y > forplayer.UpCam.GetComponent<Transform>().position.y) {
                            forplayer.view.GetComponent<Transform>().position = forplayer.UpCam.GetComponent<Transform>().position;
                            walktime = 0;
                        }
                        if (forplayer.view.GetComponent<Transform>().position.y < forplayer.WalkCam.GetComponent<Transform>().position.y) {
                            forplayer.view.GetComponent<Transform>().position = forplayer.WalkCam.GetComponent<Transform>().position;
                            // 1.31 is past the dip window, so the next frames rise instead of
                            // dipping again.
                            walktime = 1.31f;
                            SetWalkSound();
                        }
                    }
                
                    else if(Input.GetKey(KeyCode.LeftShift)) {
                        walktime += Time.smoothDeltaTime;
                        // Running: the camera dips at 1.6 units/s for the first 0.5 s, then rises
                        // at 2 units/s; at exactly 0.5 nothing moves.
                        if (walktime < 0.5f) {
                            forplayer.view.GetComponent<Transform>().position += CtrlDirVec * 1.6f * Time.deltaTime;
                        }

                        else if (walktime > 0.5f) {
                            forplayer.view.GetComponent<Transform>().position -= CtrlDirVec * 2f * Time.deltaTime;
                        }
                        if (forplayer.view.GetComponent<Transform>().position.y > forplayer.UpCam.GetComponent<Transform>().position.y) {
                            forplayer.view.GetComponent<Transform>().position = forplayer.UpCam.GetComponent<Transform>().position;
                            walktime = 0;
                        }
                        if (forplayer.view.GetComponent<Transform>().position.y < forplayer.RunCam.GetComponent<Transform>().position.y) {
                            forplayer.view.GetComponent<Transform>().position = forplayer.RunCam.GetComponent<Transform>().position;
                            walktime = 0.51f;
                            SetWalkSound();
                        }
                    }

                }

                // Releasing any movement key restarts the phase, so the next walk begins with the
                // idle part.
                if(Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D)) {
                    walktime = 0;
                }
            }
        }
        else if(isCrouched){
            if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.S)) {
                walktime += Time.smoothDeltaTime;
                // The camera idles until 0.3 s, dips at 0.6 units/s until 0.6 s, then rises at 1
                // unit/s; the 0.61 set at the low bound carries on the rise.
                if (walktime>=0.3f && walktime <= 0.6f) {
                    forplayer.view.GetComponent<Transform>().position += CtrlDirVec * 0.6f * Time.deltaTime;
                }
                else if (walktime>0.6f) {
                    forplayer.view.GetComponent<Transform>().position -= CtrlDirVec * 1f * Time.deltaTime;
                }
                if (forplayer.view.GetComponent<Transform>().position.y > forplayer.DownCam.GetComponent<Transform>().position.y) {
                    forplayer.view.GetComponent<Transform>().position = forplayer.DownCam.GetComponent<Transform>().position;
                    walktime = 0;
                }
                if (forplayer.view.GetComponent<Transform>().position.y < forplayer.CrouchWalkCam.GetComponent<Transform>().position.y) {
                    forplayer.view.GetComponent<Transform>().position = forplayer.CrouchWalkCam.GetComponent<Transform>().position;
                    walktime = 0.61f;
                    SetWalkSound();
                }
            }
            if(Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D)) {
                    walktime = 0;
                }
        }
    }
    // 걷기 함수. 눌렀을때 걷도록함.
    void Walk() {
        // Translate uses local space, so movement follows facing. At speed 2 and a 0.02 s fixed
        // step, full input moves 0.04 units per step.
        if(!isCrouchHeld) {
            tr.Translate((Vector3.right * moveInput.x + Vector3.forward * moveInput.y)*MoveSpeed*Time.deltaTime);
        }
        else {
            tr.Translate((Vector3.right * moveInput.x + Vector3.forward * moveInput.y)*0.8f*Time.deltaTime);
        }
    }

    // 점프 함수
    void Jump()
    {
        // 점프중이 아니라면 점프 함수를 종료
        if (!isJumping) return;

        // 리지드바디의 AddForce 메서드로 윗 방향으로 힘 적용.
        GetComponent<Rigidbody>().AddForce(Vector3.up * jumpPower, ForceMode.Impulse);

        // isJumping 변수에 false 를 바로 입력. 
        isJumping = false;
    }

    /// <summary>
    /// Moves the view toward the target height each physics step. On arrival it snaps to the
    /// marker, resizes both colliders and updates isCrouched. Standing restores the body box to
    /// height 1; crouching shrinks it to 0.6 and moves its centre down 0.3 so the bottom stays in
    /// place.
    /// </summary>
    void Crouch() {
        // Ctrl sets and clears isStandingUp and isCrouch as opposites, so at most one branch moves
        // the camera in a call.
        if (isStandingUp) {
            if (forplayer.view.GetComponent<Transform>().position.y < forplayer.UpCam.GetComponent<Transform>().position.y) {
                forplayer.view.GetComponent<Transform>().position -= CtrlDirVec * WakeSpeed * Time.deltaTime;
            }
            else {
                forplayer.view.GetComponent<Transform>().position = forplayer.UpCam.GetComponent<Transform>().position;
                isStandingUp = false;
                GetComponent<BoxCollider>().center = new Vector3(0, 0, 0);
                GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);
                forplayer.HandCollider.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0);
                // The hand box stays 0.6 high in both poses; only its centre moves between 0 and
                // -0.3.
                forplayer.HandCollider.GetComponent<BoxCollider>().size = new Vector3(1, 0.6f, 1);
                isCrouched = false;
            }
        }
        if (isCrouch) {
            if (forplayer.view.GetComponent<Transform>().position.y > forplayer.DownCam.GetComponent<Transform>().position.y) {
                forplayer.view.GetComponent<Transform>().position += CtrlDirVec * WakeSpeed * Time.deltaTime;
            }
            else {
                    GetComponent<BoxCollider>().center = new Vector3(0, -0.3f, 0);
                    GetComponent<BoxCollider>().size = new Vector3(1, 0.6f, 1);
                    forplayer.HandCollider.GetComponent<BoxCollider>().center = new Vector3(0, -0.3f, 0);
                    forplayer.HandCollider.GetComponent<BoxCollider>().size = new Vector3(1, 0.6f, 1);
                forplayer.view.GetComponent<Transform>().position = forplayer.DownCam.GetComponent<Transform>().position;
                isCrouch = false;
                isCrouched = true;
            }
        }
    }

    void FixedUpdate() {
        // Update still records a jump while control is off, and that jump fires once isPlayCtrl is
        // true again.
        if(GameManager.instance.isPlayCtrl == true) {
        // 정의한 Walk() 함수 호출.
        Walk();
        // Runs after Walk and uses the CtrlDirVec from the latest Update.
        CamShake();
        Jump();
        Crouch();
        }
    }

    /// <summary>
    /// Solid contact can only switch to the outside clip set; only triggers select the inside set.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
	    // 플레이어 발소리 변경
		if (collision.collider.CompareTag("Outside")) {
			playersound.WalkSoundState = 0;
		}
	}

    void OnTriggerEnter(Collider other) {
	    // 플레이어 발소리 변경
		if (other.CompareTag("Outside")) {
			playersound.WalkSoundState = 0;
		}
		if (other.CompareTag("Inside")) {
			playersound.WalkSoundState = 1;
		}
	}

	void OnTriggerExit(Collider other) {

	}
}
