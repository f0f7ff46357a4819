/*
 * Models a phone the player draws and hides through an ItemSwitcher. While it is drawn, pressing E
 * takes a picture: a shutter animation, a full save, a save notification and a short light flash.
 * Start gets the input and inventory scripts from scriptManager and the switcher from the
 * grandparent transform, then sets the animation speeds. Each Update the item key toggles draw and
 * hide, but only while the phone is in the inventory and the switcher's currentLightObject equals
 * SwitcherID.
 */
using System.Collections;
using UnityEngine;

public class PhoneItem : MonoBehaviour
{
    [Header("Setup")]
    public ScriptManager scriptManager;
    private InputController inputManager;
    private Inventory inventory;

    private ItemSwitcher switcher;

    [Header("Phone Inventory")]
    public int InventoryID;                  
    /// <summary>
    /// This item's index in the switcher, compared with both currentItem and currentLightObject.
    /// </summary>
    public int SwitcherID;                          

    [Header("Phone Animations")]
    [Range(0f, 5f)]
    public float DrawSpeed = 1f;                   
    [Range(0f, 5f)]
    public float HideSpeed = 1f;                    
    [Range(0f, 5f)]
    public float SutterSpeed = 1f;     
    /// <summary>
    /// Start sets speeds on the draw, hide and shutter clips by name, so those names must match
    /// clips on this object's Animation.
    /// </summary>
    public GameObject PhoneGO;                   
    public string DrawAnimation;                   
    public string HideAnimation;                    
    public string IdleAnimation;
    public string SutterAnimation;

    [Header("PhoneSave")]
    public GameObject GAMEMANAGER;  // 게임 매니저 (저장용) 

    [Header("LightProperty")]
    public Light PhoneLight;

    /// <summary>
    /// Stays at its default until the input manager reports inputs.
    /// </summary>
    private KeyCode UseItemKey;
    /// <summary>
    /// isSelected marks the phone as drawn, isPressed blocks the key for a frame after it acts, and
    /// isOn allows taking pictures.
    /// </summary>
    private bool isSelected = false;
    private bool isPressed = false;
    private bool isOn = false;


    void Start()
    {
        inputManager = scriptManager.GetScript<InputController>();                                                              // 인풋 매니저를 불러옵니다.
        inventory = scriptManager.GetScript<Inventory>();                                                                       // 인벤토리를 불러옵니다.
        switcher = this.transform.parent.parent.GetComponent<ItemSwitcher>();                                                   // 아이템 교환 스크립트릉 불러옵니다.

        PhoneGO.GetComponent<Animation>()[DrawAnimation].speed = DrawSpeed;                                                     
        PhoneGO.GetComponent<Animation>()[HideAnimation].speed = HideSpeed;
         PhoneGO.GetComponent<Animation>()[SutterAnimation].speed = SutterSpeed;

        // isSelected starts false, so this fires only if LoaderSetItemEnabled ran before Start.
        if (isSelected)                                                                                                         // 선택 되었으면
            Select();                                                                                                           // 선택을 합니다.
    }

    public void Select()
    {
        isSelected = true;                                                   
        // Pictures are allowed as soon as the draw starts.
        isOn = true;
        PhoneGO.SetActive(true);                                                                                            
        PhoneGO.GetComponent<Animation>().Play(DrawAnimation);                                                                  // 꺼내는 애니메이션을 재생합니다.

        if (switcher)                                                                                                           // 아이템 교환기가 존재한다면       
            switcher.currentLightObject = switcher.ItemList.IndexOf(this.gameObject);                                           // 빛의 오브젝트를 선택합니다.                      
    }

    public void Deselect()
    {
        // An inactive phone is already hidden, so there is nothing to animate.
        if (PhoneGO.activeSelf)                                                                                           // 폰이 활성화 상태면
        {
            if (switcher)
                switcher.currentLightObject = SwitcherID;
            StartCoroutine(DeselectCoroutine());                                                                               // 선택하지 않는 코루틴을 실행합니다.
           
        }
    }

    IEnumerator DeselectCoroutine()
    {
        PhoneGO.GetComponent<Animation>().Play(HideAnimation);
        // Cleared before the wait so E cannot take a picture while the hide animation plays.
        isOn = false;                                                        
        yield return new WaitUntil(() => !PhoneGO.GetComponent<Animation>().isPlaying);                                   // 숨기는 애니메이션이 끝날 때 까지 대기합니다.
        // Selection and deactivation wait until the animation ends, so the phone stays visible
        // while it plays.
        isSelected = false;
        PhoneGO.SetActive(false);                                                                                            
    }

    public void DeselectHide()
    {
        if (PhoneGO.activeSelf)
        {
            if (switcher)
                switcher.currentLightObject = SwitcherID;

            PhoneGO.GetComponent<Animation>().Play(HideAnimation);
            // The hidden phone no longer takes pictures or counts as selected.
            isOn = false;
            isSelected = false;
            // Blocks a key press in the same frame; the next frame without a press clears it.
            isPressed = true;
        }
    }

    /// <summary>
    /// Puts the phone straight into the drawn state with the idle clip and skips the draw
    /// animation.
    /// </summary>
    public void LoaderSetItemEnabled()
    {
        isSelected = true;
        PhoneGO.SetActive(true);
        PhoneGO.GetComponent<Animation>().Play(IdleAnimation);                                                                  // 대기 애니메이션을 재생합니다.
    }
    /// <summary>
    /// Waits half a second, then lights PhoneLight for a tenth of a second as the flash.
    /// </summary>
    IEnumerator LightON()                                                                          // 빛을 반짝이는 코루틴
    {
        yield return new WaitForSeconds(.5f);
        PhoneLight.enabled = true;
        yield return new WaitForSeconds(.1f);
        PhoneLight.enabled = false;
        yield return null;
    }
    void Update()
    {
        if (inputManager.HasInputs())                                                                                          // 인풋 메니저의 입력이 있을 때
            UseItemKey = inputManager.GetInput("Flashlight");                                                           // 아이템을 사용하는 키를 불러옵니다.

        if (inventory.CheckItemIDInventory(InventoryID) && (switcher.currentLightObject == SwitcherID))                         // 인벤토리에 폰이 있고 switcher ID가 같으면 
        {
            // The animation check ignores the key during draw, hide or shutter clips.
            if (Input.GetKeyDown(UseItemKey) && !isPressed && !PhoneGO.GetComponent<Animation>().isPlaying)      // 아이템을 사용하는 키가 눌렸을 때
            {
                // Asks the switcher to draw the phone only when it is not drawn and not already
                // current; otherwise it hides it.
                if (!isSelected && switcher.currentItem != SwitcherID)                                                          // 아이템을 선택 하지 않았다면
                {
                    switcher.selectItem(SwitcherID);                                                                            // 아이템 ID로 아이템을 선택합니다.
                }
                else
                {
                    Deselect();                                                                                                 // 선택하지 않습니다.
                }
                isPressed = true;                                                                                               // 아이템을 눌려진 상태로 변경합니다.
            }
            else if (isPressed)                                                                                                 // 아이템이 눌려진 상태라면
            {
                isPressed = false;                                                                                              // 아이템을 누르지 않은 상태로 변경합니다.
            }

            if (isOn && Input.GetKeyDown(KeyCode.E))                      // 폰이 켜져있고 "E"를 누르면
            {
                PhoneGO.GetComponent<Animation>().Play(SutterAnimation); // 셔터 셔터
                // Saves the game and shows the notification for one second.
                GAMEMANAGER.GetComponent<SaveGameHandler>().Save(true);  // 모든 상태를 저장
                GAMEMANAGER.GetComponent<HFPS_GameManager>().ShowSaveNotification(1f);
                StartCoroutine(LightON()); // 빛 코루틴
            }
        }
        else if (inventory.CheckItemIDInventory(InventoryID) && switcher.currentItem == -1)
        {
            // When the phone is owned but the switcher holds no item (-1), it is selected and made
            // the light object, so the first branch applies from the next frame.
            switcher.selectItem(SwitcherID);
            switcher.currentLightObject = SwitcherID;
        }

    }
}
