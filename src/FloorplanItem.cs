/*
 * Shows and hides a hand-held floorplan model when the "Flashlight" input is pressed, working with
 * an ItemSwitcher on the grandparent transform. Start caches scripts, sets draw and hide animation
 * speeds, and gives Map the Maps1F[1] material. Update acts only while the inventory holds
 * InventoryID and the switcher's currentLightObject equals SwitcherID. It then either asks the
 * switcher to select this item or plays the hide animation. isPressed blocks re-triggering on the
 * frame after a press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FloorplanItem : MonoBehaviour {

    [Header("Setup")]
    public ScriptManager scriptManager;
    /// <summary>
    /// Set in Start; switcher comes from transform.parent.parent, so this object must sit two
    /// levels below the ItemSwitcher.
    /// </summary>
    private InputController inputManager;
    private Inventory inventory;
    private ItemSwitcher switcher;

    [Header("Floorplan Inventory")]
    public int InventoryID;
    public int SwitcherID;

    [Header("Floorplan Animations")]
    [Range(0.0f, 5.0f)]
    public float DrawSpeed = 1f;
    [Range(0.0f, 5.0f)]
    public float HideSpeed = 1f;

    public GameObject FloorplanGO;
    public string DrawAnimation;
    public string HideAnimation;
    public string IdleAnimation;

    [Header("MapData")]
    public Material[] Maps1F = new Material[3];
    public Material[] Maps = new Material[3];
    public GameObject Map;

    KeyCode UseItemKey;
    bool isSelected, isPressed;

    void Start()
    {
        inputManager = scriptManager.GetScript<InputController>();
        inventory = scriptManager.GetScript<Inventory>();
        switcher = transform.parent.parent.GetComponent<ItemSwitcher>();

        // Speeds are set on animation states looked up by name, so DrawAnimation and HideAnimation
        // must name clips on FloorplanGO's Animation.
        FloorplanGO.GetComponent<Animation>()[DrawAnimation].speed = DrawSpeed;
        FloorplanGO.GetComponent<Animation>()[HideAnimation].speed = HideSpeed;
        
        Map.GetComponent<Renderer>().material = Maps1F[1];

        // isSelected can already be true here if LoaderSetItemEnabled ran before Start.
        if (isSelected)
        {
            Select();
        }
    }

    public void Select()
    {
        isSelected = true;
        FloorplanGO.SetActive(true);
        FloorplanGO.GetComponent<Animation>().Play(DrawAnimation);
        if (switcher)
        {
            // IndexOf returns -1 if this object is not in ItemList.
            switcher.currentItem = switcher.ItemList.IndexOf(gameObject);
        }
    }

    public void Deselect()
    {
        if (FloorplanGO.activeSelf)
        {
            if (switcher)
            {
                // Deselect writes currentLightObject, whereas DeselectHide writes currentItem.
                switcher.currentLightObject = SwitcherID;
            }
            StartCoroutine(DeselectCoroutine());
        }
    }

    IEnumerator DeselectCoroutine()
    {
        FloorplanGO.GetComponent<Animation>().Play(HideAnimation);
        // Deactivation waits until the hide clip stops playing, so isSelected stays true until
        // then.
        yield return new WaitUntil(() => !FloorplanGO.GetComponent<Animation>().isPlaying);
        isSelected = false;
        FloorplanGO.SetActive(false);
    }

    public void DeselectHide()
    {
        if (FloorplanGO.activeSelf)
        {
            if (switcher)
            {
                switcher.currentItem = SwitcherID;
            }
            
            FloorplanGO.GetComponent<Animation>().Play(HideAnimation);
            // Plays the hide clip without deactivating FloorplanGO or clearing isSelected, and
            // marks isPressed so the next Update does not toggle.
            isPressed = true;
        }
    }

    /// <summary>
    /// Shows the model in its idle pose without a draw animation and marks it selected.
    /// </summary>
    public void LoaderSetItemEnabled()
    {
        isSelected = true;
        FloorplanGO.SetActive(true);
        FloorplanGO.GetComponent<Animation>().Play(IdleAnimation);
    }

    void Update()
    {
        if (inputManager.HasInputs())
        {
            // Re-reads the binding every frame, so rebinding takes effect immediately.
            UseItemKey = inputManager.GetInput("Flashlight");
        }

        if(inventory.CheckItemIDInventory(InventoryID) && switcher.currentLightObject == SwitcherID)
        {
            // A press is ignored while isPressed is set or any FloorplanGO animation plays.
            // Because GetKeyDown is true for one frame only, isPressed is cleared on the following
            // frame.
            if (Input.GetKeyDown(UseItemKey) && isPressed == false && !FloorplanGO.GetComponent<Animation>().isPlaying)
            {
                // Opens through the switcher only if this item is neither selected nor current;
                // otherwise it hides.
                if (!isSelected && switcher.currentItem != SwitcherID)
                {
                    switcher.selectItem(SwitcherID);
                }
                else
                {
                    Deselect();
                }
                isPressed = true;
            }
            else if (isPressed)
            {
                isPressed = false;
            }
        }
    }
}
