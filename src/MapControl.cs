/*
 * Shows a floor map while the inventory holds the item with InventoryID. Key bindings come from
 * InputController, the Map key toggles the map and background with on and off sounds, and the map
 * sprite follows GameManager.FloorState.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapControl : MonoBehaviour
{
    [Header("Setup")]
    public ScriptManager scriptManager;
    private InputController inputController;
    private Inventory inventory;

    [Header("Map Inventory")]
    public int InventoryID;

    [Header("Map Object")]
    public GameObject map;
    public GameObject background;
    public GameObject pointer;
    private KeyCode UseItemKey;
    private KeyCode NextKey;
    private KeyCode PreviousKey;
    public bool isSelect = false;
    public int page;

    public AudioClip OnSound;
    public AudioClip OffSound;
    private AudioSource audioSource;
    private int maxPage;

    [Header("Map Data")]
    public Sprite[] maps = new Sprite[4];    
    
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        
        page = 0;
        isSelect = false;

        // Get Managers
        inputController = scriptManager.GetScript<InputController>();
        inventory = scriptManager.GetScript<Inventory>();
    }

    // Update is called once per frame
    void Update()
    {
        maxPage = GameManager.instance.mapCount;
        // Without the item nothing here runs, so the map keeps whatever state it was in.
        if(inventory.CheckItemIDInventory(InventoryID))
        {
            // Get Inputs
            if (inputController.HasInputs())
            {
                // Keys are reread every frame while bindings exist, so rebinding takes effect at
                // once.
                UseItemKey = inputController.GetInput("Map");
                NextKey = inputController.GetInput("Next");
                PreviousKey = inputController.GetInput("Previous");                
            }

            if(Input.GetKeyDown(UseItemKey))
            {
                if(!isSelect)
                {
                    map.SetActive(true);
                    background.SetActive(true);
                    isSelect = true;
                    audioSource.clip = OnSound;
                    audioSource.Play();
                    
                }else
                {
                    // Closing also hides the pointer, which opening does not show.
                    map.SetActive(false);
                    background.SetActive(false);
                    pointer.SetActive(false);
                    isSelect = false;
                    audioSource.clip = OffSound;
                    audioSource.Play();
                }                
            }

            // FloorState 1 uses maps[0] and 2 uses maps[1]; other values keep the current sprite,
            // and this runs even while the map is hidden.
            if (GameManager.instance.FloorState == 1)
            {
                map.GetComponent<Image>().sprite = maps[0];
            }else if (GameManager.instance.FloorState == 2)
            {
                map.GetComponent<Image>().sprite = maps[1];
            }
        }           
    }
}
