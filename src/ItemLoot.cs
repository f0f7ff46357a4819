/*
 * Picks up items. Contact with a collider tagged "Item" records it, and E then spawns a preview
 * copy at View and opens the canvas, which also turns off player control through
 * GameManager.isPlayCtrl. A second E destroys the copy; for three known names it adds the original
 * to GameManager's lists, parks it at outView, disables its collider and tells Inventorys which
 * icon to show. Q closes the preview without taking anything. While open, the copy spins on its
 * own or follows a mouse drag.
 */
using UnityEngine;

public class ItemLoot : MonoBehaviour
{
    public float sensX = 200f;
    public float sensY = 200f;
    private float rotationY;
    private float rotationX;
    private float rotationZ;

    public static ItemLoot instance;

    /// <summary>
    /// obj is the item in reach and RTView is the preview clone made from it.
    /// </summary>
    public GameObject obj;
    public GameObject RTView;
    public GameObject View;
    public GameObject outView;
    /// <summary>
    /// ColState is true while an item is in reach; CanvasState is true while the preview is open.
    /// </summary>
    public bool ColState;
    public bool CanvasState;

    public Canvas canvas;
    
    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }else
        {
            Debug.Log("instance is not NULL");
        }
    }

    void Start()
    {
        canvas.enabled = false;
    }


    void Update()
    {
        // Runs before input handling, so an open or close made by E or Q this frame reaches the
        // canvas on the next frame.
        CanvasMode();

        if (Input.GetKeyDown(KeyCode.E))
        {
            // Opening needs an item in reach and a closed preview; the else-if means the same
            // press never opens and takes at once.
            if (ColState && !CanvasState)
            {
                RTView = Instantiate(obj, View.transform.position, Quaternion.identity);                

                CanvasState = true;
            }
            else if(CanvasState)
            {                             
                // Only the clone is destroyed; the original object is moved to outView and kept in
                // GameManager's lists.
                Destroy(RTView);

                CanvasState = false;

                // The two key names go to the Key list with code 1 and Flashlight goes to the Item
                // list with code 0; any other name adds nothing and leaves args as it was, but the
                // later steps still run.
                if(obj.name == "tutorialkey")
                {
                    GameManager.instance.isGetItem = true;
                    GameManager.instance.itemlist.Key.Add(obj);
                    GameManager.instance.isItem.Add(1);
                    obj.transform.position = outView.transform.position;
                    obj.GetComponent<BoxCollider>().enabled = false;
                    Inventorys.instance.args = 1;
                }else if(obj.name == "A-OKey")                
                {
                    GameManager.instance.isGetItem = true;
                    GameManager.instance.itemlist.Key.Add(obj);
                    GameManager.instance.isItem.Add(1);
                    obj.transform.position = outView.transform.position;
                    obj.GetComponent<BoxCollider>().enabled = false;
                    Inventorys.instance.args = 1;
                }else if(obj.name ==  "Flashlight")
                {
                    GameManager.instance.isGetItem = true;
                    GameManager.instance.itemlist.Item.Add(obj);
                    GameManager.instance.isItem.Add(0);                    
                    obj.transform.position = outView.transform.position;
                    obj.GetComponent<BoxCollider>().enabled = false;
                    Inventorys.instance.args = 0;
                }

                // Cleared so a second E won't reuse the taken item, as the disabled collider sends
                // no exit; OnTriggerStay sets both again while the player is inside another item.
                obj = null;
                ColState = false;
                // Makes Inventorys run ImageControl on its next Update, which shows the icon
                // chosen by args.
                Inventorys.instance.Loot = true;
            }
        }
        if(Input.GetKeyDown(KeyCode.Q))
        {
            // Q after E in the same frame does nothing, because taking already cleared
            // CanvasState.
            if(CanvasState)
            {
                Destroy(RTView);
                CanvasState = false;
            }
        }

        if(RTView != null)
        {
            // With the button up the copy turns one degree per frame about x; with it down the
            // accumulated drag angles set its rotation.
            if (!Input.GetMouseButton(0)) // 마우스
            {
                if(CanvasState)
                {
                    RTView.transform.Rotate(1,0,0);
                }
            }
            else if(Input.GetMouseButton(0))
            {
                if(CanvasState)
                {
                    rotationX += Input.GetAxis("Mouse X") * sensX * Time.deltaTime;
                    rotationY += Input.GetAxis("Mouse Y") * sensY * Time.deltaTime;

                    rotationZ += (rotationX - rotationY) * Time.deltaTime;
                    Vector3 rotate = new Vector3(rotationY, -rotationX, 0);

                    RTView.transform.localRotation = Quaternion.Euler(rotate);
                }
            }
        }
    }

    private void OnTriggerStay(Collider col) 
    {
        // Called every physics step while overlapping, so with several items in reach the last one
        // reported holds obj.
        if(col.tag == "Item")
        {
            obj = col.gameObject;
            ColState = true;
        }
    }

    private void OnTriggerExit(Collider col) 
    {
        if(col.tag == "Item")
        {
            ColState = false;
            obj = null;
        }    
    }

    void CanvasMode()
    {
        // Player control is turned off in GameManager while the preview is open and back on once
        // it closes.
        if(CanvasState)
        {
            canvas.enabled = true;
            GameManager.instance.isPlayCtrl = false;        
        }else if(!CanvasState)
        {
            canvas.enabled = false;
            GameManager.instance.isPlayCtrl = true;
        }
    }
}
