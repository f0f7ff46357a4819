using UnityEngine;

/// <summary>
/// Map item holder: fields are set up for use but it has no behaviour yet.
/// </summary>
public class MapItem : MonoBehaviour
{
    [Header("Setup")]
    public ScriptManager scriptManager;
    private InputController inputManager;
    private Inventory inventory;
    private ItemSwitcher switcher;

    [Header("Map Inventory")]
    public int InventoryID;

    [Header("Map Obj")]
    public GameObject MapGO;

    private KeyCode UseItemKey;

    private bool isSelected = false;
    private bool isPressed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
