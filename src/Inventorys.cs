/*
 * Drives an inventory canvas opened and closed with Tab, together with a viewer for one item at a
 * time. A slot click (RTEnable, RTKey or RTClue) first parks every listed item at ItemLoot's
 * outView point through outItem, then puts one item at the View point as showObj. E and Q step
 * through the key or clue list, F enters close-up, mouse drag rotates the item, and E in close-up
 * moves it to QuickSlot's hand point. Slot icons are enabled from GameManager.isItem codes 0 and
 * 1, or from args when ItemLoot sets Loot after a pickup. canvasMode applies canvasState to the
 * canvas at the end of each Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventorys : MonoBehaviour
{
    [System.Serializable]
    public class SlotList
    {
        /// <summary>
        /// Six icon images; ImageInit disables all of them, code here enables only indices 0 and 1,
        /// and RTClue reads index 2.
        /// </summary>
        public Image[] Slot = new Image[6];
    }
    /// <summary>
    /// Accumulated drag angles in degrees; only rotationX and rotationY go into the applied
    /// rotation.
    /// </summary>
    private float rotationY;
    private float rotationX;
    private float rotationZ;
    /// <summary>
    /// Degrees per second per unit of mouse axis, e.g. Mouse X of 0.5 at 200 over a 0.02 s frame
    /// adds 2 degrees.
    /// </summary>
    public float sensX = 200f;
    public float sensY = 200f;

    public Canvas canvas;
    /// <summary>
    /// True while the inventory canvas is open; canvasMode copies it to canvas.enabled every frame.
    /// </summary>
    bool canvasState;

    public GameObject RT;
    /// <summary>
    /// Set by ItemLoot after a pickup; args picks which slot icon ImageControl enables.
    /// </summary>
    public bool Loot;
    public int args;

    public SlotList slotList = new SlotList();

    /// <summary>
    /// KeyClick or ClueClick picks which list E and Q step through; KeyNum and ClueNum are the
    /// current indices into GameManager's itemlist Key and Clue.
    /// </summary>
    public bool KeyClick;
    public bool ClueClick;
    public bool CloseUp;
    public int KeyNum;
    public int ClueNum;
    /// <summary>
    /// Becomes true once an item has been shown through a slot click; F enters close-up only then.
    /// </summary>
    public bool isClick;
    /// <summary>
    /// The item currently at the View point; while it is non-null it also turns one degree about x
    /// every frame.
    /// </summary>
    public GameObject showObj;

    public static Inventorys instance;

    private void Awake()
    {
        // The first instance becomes the shared one that other scripts reach; any later instance
        // only logs and is left running.
        if(instance == null)
        {
            instance = this;
        }else
        {
            Debug.Log("instance is no null");
        }
    }

    void Start()
    {
        // Icons start hidden and are shown again when Tab opens the canvas.
        ImageInit();
    }

    void Update()
    {
        // Handles close-up that is still set after Tab closed the canvas; drag maps mouse Y to the
        // x angle and negative mouse X to the y angle.
        if(CloseUp && !canvasState)
        {
            if(Input.GetMouseButton(0))
            {
                rotationX += Input.GetAxis("Mouse X") * sensX * Time.deltaTime;
                rotationY += Input.GetAxis("Mouse Y") * sensY * Time.deltaTime;

                rotationZ += (rotationX - rotationY) * Time.deltaTime;
                Vector3 rotate = new Vector3(rotationY, -rotationX, 0);

                showObj.transform.localRotation = Quaternion.Euler(rotate);
            }            
        }

        if(Input.GetKeyDown(KeyCode.Tab))
        {
            Debug.Log(canvasState);
            // Closing parks every item and clears isClick; opening shows icon 0 or 1 for each
            // matching code in GameManager.isItem, and the flag flips after either branch.
            if (canvasState)
            {                
                outItem();
                isClick = false;                
            }
            else if(!canvasState)
            {
                if(GameManager.instance.isItem.Contains(0))
                {
                    slotList.Slot[0].enabled = true;
                }
                if(GameManager.instance.isItem.Contains(1))
                {
                    slotList.Slot[1].enabled = true;
                }                
            }
            canvasState = !canvasState;
        }

        if(canvasState)
        {
            // In close-up E and Q act on the inspected item below, so the list does not step.
            if((KeyClick || ClueClick) && !CloseUp)
            {
                if(Input.GetKeyDown(KeyCode.E))
                {
                    if(KeyClick)
                    {
                        // The current key is sent away, the index advances and wraps to 0 past the
                        // end, and the new key is placed at View; e.g. with 3 keys, E from index 2
                        // gives 0.
                        GameManager.instance.itemlist.Key[KeyNum].transform.position = ItemLoot.instance.outView.transform.position;                                        
                        KeyNum++;
                        if(KeyNum >= GameManager.instance.itemlist.Key.Count)
                        {
                            KeyNum = 0;
                        }
                        GameManager.instance.itemlist.Key[KeyNum].transform.position = ItemLoot.instance.View.transform.position;
                        showObj = GameManager.instance.itemlist.Key[KeyNum];
                    }
                    else if(ClueClick)
                    {
                        GameManager.instance.itemlist.Clue[ClueNum].transform.position = ItemLoot.instance.outView.transform.position;
                        ClueNum++;
                        if(ClueNum >= GameManager.instance.itemlist.Clue.Count)
                        {
                            ClueNum = 0;
                        }
                        GameManager.instance.itemlist.Clue[ClueNum].transform.position = ItemLoot.instance.View.transform.position;
                        showObj = GameManager.instance.itemlist.Clue[ClueNum];
                    }
                }
                else if (Input.GetKeyDown(KeyCode.Q))
                {
                    if(KeyClick)
                    {
                        // Stepping back wraps below 0 to the last index; e.g. with 3 keys, Q from
                        // index 0 gives 2.
                        GameManager.instance.itemlist.Key[KeyNum].transform.position = ItemLoot.instance.outView.transform.position;
                        KeyNum--;
                        if(KeyNum < 0)
                        {
                            KeyNum = GameManager.instance.itemlist.Key.Count - 1;
                        }
                        GameManager.instance.itemlist.Key[KeyNum].transform.position = ItemLoot.instance.View.transform.position;
                        showObj = GameManager.instance.itemlist.Key[KeyNum];
                    }
                    else if(ClueClick)
                    {
                        GameManager.instance.itemlist.Clue[ClueNum].transform.position = ItemLoot.instance.outView.transform.position;
                        ClueNum--;
                        if(ClueNum < 0)
                        {
                            ClueNum = GameManager.instance.itemlist.Clue.Count - 1;
                        }
                        GameManager.instance.itemlist.Clue[ClueNum].transform.position = ItemLoot.instance.View.transform.position;
                        showObj = GameManager.instance.itemlist.Clue[ClueNum];
                    }
                }
            }

            if(Input.GetKeyDown(KeyCode.F))
            {
                // Entering close-up hides all slot icons and, through CloseUp, stops E and Q from
                // stepping the list.
                if(isClick)
                {
                    ImageInit();
                    CloseUp = true;
                }
            }

            // While the canvas is open, the close-up rotation runs here instead of above.
            if(Input.GetMouseButton(0))
            {
                if(CloseUp)
                {
                    rotationX += Input.GetAxis("Mouse X") * sensX * Time.deltaTime;
                    rotationY += Input.GetAxis("Mouse Y") * sensY * Time.deltaTime;

                    rotationZ += (rotationX - rotationY) * Time.deltaTime;
                    Vector3 rotate = new Vector3(rotationY, -rotationX, 0);

                    showObj.transform.localRotation = Quaternion.Euler(rotate);
                }                
            }

            // Q leaves close-up and E takes the inspected item; in close-up the list above does
            // not step on the same press.
            if(Input.GetKeyDown(KeyCode.Q))
            {
                if(CloseUp)
                {
                    CloseUp = false;
                    // Leaving close-up shows the icons again for the codes held in
                    // GameManager.isItem.
                    if(GameManager.instance.isItem.Contains(0))
                    {
                        slotList.Slot[0].enabled = true;
                    }
                    if(GameManager.instance.isItem.Contains(1))
                    {
                        slotList.Slot[1].enabled = true;
                    }
                }
            }else if(Input.GetKeyDown(KeyCode.E))
            {
                // E in close-up moves the item to the hand point, stops showing it and resets all
                // viewer flags. The canvas closes on this frame's canvasMode call.
                if(CloseUp)
                {
                    showObj.transform.position = QuickSlot.instance.HandPlace.transform.position;
                    showObj = null;
                    canvasState = false;
                    KeyClick = false;
                    ClueClick = false;
                    CloseUp = false;
                }
            }
        }

        // ImageControl clears Loot, so each pickup enables its icon once.
        if(Loot)
        {
            ImageControl();            
        }        
        
        // Runs after all key handling so a Tab press or an E in close-up shows on the canvas in
        // the same frame.
        canvasMode();

        if(showObj != null)
        {
            // Frame-rate dependent spin of one degree about local x, added after any drag rotation
            // set this frame.
            showObj.transform.Rotate(1,0,0);
        }
    }

    void ImageControl()
    {
        // args 0 enables icon 0 and 1 enables icon 1; any other value enables nothing but still
        // clears Loot.
        if(args == 0)
        {
            slotList.Slot[0].enabled = true;
        }
        if(args == 1)
        {
            slotList.Slot[1].enabled = true;
        }
        Loot = false;
    }

    public void ImageInit()
    {
        foreach(Image image in slotList.Slot)
        {
            image.enabled = false;
        }
    }

    /// <summary>
    /// Shows any given object; clears both list flags so E and Q won't step a list while it is
    /// shown.
    /// </summary>
    public void RTEnable(GameObject obj)
    {
        KeyClick = false;
        ClueClick = false;
        outItem();
        obj.transform.position = ItemLoot.instance.View.transform.position;
        showObj = obj;
        isClick = true;
    }

    public void RTKey()
    {
        Debug.Log("Active");
        ClueClick = false;
        outItem();

        // Shows the key at the kept KeyNum only when icon 1 is enabled, which happens once code 1
        // is in isItem or a key pickup set args to 1.
        if(slotList.Slot[1].enabled)
        {
            GameManager.instance.itemlist.Key[KeyNum].transform.position = ItemLoot.instance.View.transform.position;    
            showObj = GameManager.instance.itemlist.Key[KeyNum];        
            KeyClick = true;
            isClick = true;
        }
    }

    public void RTClue()
    {
        KeyClick = false;
        outItem();

        // Shows the clue at ClueNum only when icon 2 is enabled; otherwise nothing stays at View
        // after outItem.
        if(slotList.Slot[2].enabled)
        {
            GameManager.instance.itemlist.Clue[ClueNum].transform.position = ItemLoot.instance.View.transform.position;
            showObj = GameManager.instance.itemlist.Clue[ClueNum];
            ClueClick = true;
            isClick = true;
        }
    }

    void canvasMode()
    {
        if(canvasState)
        {
            canvas.enabled = true;
        }else if(!canvasState)
        {
            canvas.enabled = false;
        }
    }

    /// <summary>
    /// Parks every Key, Clue and Item object at outView, so afterwards no listed item is at View
    /// until one is placed there again.
    /// </summary>
    void outItem()
    {
        foreach(GameObject obj in GameManager.instance.itemlist.Key)
        {
            obj.transform.position = ItemLoot.instance.outView.transform.position;
        }
        foreach(GameObject obj in GameManager.instance.itemlist.Clue)
        {
            obj.transform.position = ItemLoot.instance.outView.transform.position;
        }
        foreach(GameObject obj in GameManager.instance.itemlist.Item)
        {
            obj.transform.position = ItemLoot.instance.outView.transform.position;
        }
    }
}
