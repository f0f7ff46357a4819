/*
 * Restores a scene object's state from saved game progress once the scene has settled. Awake
 * starts a coroutine that waits WaitTime seconds and then runs the one branch chosen by the
 * inspector-set ActiveType. Most branches read a flag or counter on GameManager.instance and then
 * show or hide the object, switch components on, or unlock it. Others read this object's own
 * TriggerControl, DynamicObject or MeshRenderer, or check the Inventory on the object tagged
 * "GameManager" for an item ID. Each branch fetches the components it needs with GetComponent, so
 * they must be on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class SaveObjectActive : MonoBehaviour
{
    /// <summary>
    /// Values after UnTagged (0) count up from 1 in the order listed. UnTagged matches no branch in
    /// ActiveCheck, so an object left on it is never touched.
    /// </summary>
    public enum ActiveType { UnTagged = 0, Prison, Selrelia, ViewSample, LockerNum, hidehint, BBKey, BookSecret,HideBoxItem, Lever, Leech, USB, MinHo, PrisonFuse, PrisonWater, BloodWay, TapeDoor, CautionTape, Dolly, BatteryImage, SaveRoomCenterTwo, XRoom, SullyClothes }
    public ActiveType at;
    /// <summary>
    /// Index into GameManager.instance.SaveViewSample, read only by the ViewSample branch, so it
    /// must be a valid index there.
    /// </summary>
    public int CheckNum;
    /// <summary>
    /// Delay in seconds before ActiveCheck applies the saved state, which gives GameManager and
    /// other components time to be ready.
    /// </summary>
    public float WaitTime = 3f;
    private void Awake()
    {
       
        StartCoroutine(ActiveCheck());
    }
    IEnumerator ActiveCheck()
    {
        // The whole check runs once, after this delay, and not again.
        yield return new WaitForSeconds(WaitTime);
        // Worked case: with FloorState 5 or more the object is shown and its AudioSource plays,
        // and with 4 it is hidden. PrisonWater uses the same threshold.
        if (at == ActiveType.Prison)
        {
            if (GameManager.instance.FloorState >= 5)
            {
                gameObject.SetActive(true);
                gameObject.GetComponent<AudioSource>().Play();
            }
            else
                gameObject.SetActive(false);
        }
        else if (at == ActiveType.Selrelia)
        {
            // When the flag is off this branch changes nothing, so the AI and NavMeshAgent stay as
            // the scene set them.
            if (GameManager.instance.SelreliaStart)
            {
                GetComponent<SelreliaAI>().enabled = true;
                GetComponent<SelreliaAI>().SelreliaState = "Normal";
                GetComponent<NavMeshAgent>().enabled = true;
            }
        }
        else if (at == ActiveType.ViewSample)
        {

            // One saved flag per sample, picked by CheckNum: with CheckNum 2, the object stays
            // shown only if SaveViewSample[2] is true.
            if (GameManager.instance.SaveViewSample[CheckNum])
            {
                gameObject.SetActive(true);
            }
            else
                gameObject.SetActive(false);
        }
        else if (at == ActiveType.LockerNum)
        {
            if (GameManager.instance.isLockerTxt)
            {
                gameObject.SetActive(true);
            }
            else
                gameObject.SetActive(false);
        }
        else if (at == ActiveType.hidehint)
        {
            if (GameManager.instance.isHideHint)
            {
                gameObject.SetActive(true);
            }
            else
                gameObject.SetActive(false);
        }
        else if(at == ActiveType.BBKey)
        {
            // Only moves the object onto the "Interact" layer and never moves it back off.
            if(GameManager.instance.isGhostHand)
                gameObject.layer = LayerMask.NameToLayer("Interact");
        }
        else if (at == ActiveType.BookSecret)
        {
            if (GameManager.instance.HintHR)
            {
                GetComponent<BoxCollider>().enabled = true;
                GetComponent<Outline>().enabled = true;
            }
        }
        else if (at == ActiveType.HideBoxItem)
        {
            if (GetComponent<TriggerControl>())
            {
                // The object hides itself while the TriggerControl's fortriggergameobject5 is
                // active, and shows itself while it is inactive.
                if (GetComponent<TriggerControl>().fortriggergameobject5.activeSelf)
                {
                    gameObject.SetActive(false);
                }
                else
                    gameObject.SetActive(true);
            }
        }
        else if (at == ActiveType.Lever)
        {
            if (GetComponent<DynamicObject>())
            {
                // An open lever is saved through SaveLeverUse. Only the object named "handle" also
                // calls UseObject.
                if (GetComponent<DynamicObject>().isOpen)
                {
                    GetComponent<DynamicObject>().SaveLeverUse();
                    if (gameObject.name == "handle")
                    {
                        GetComponent<DynamicObject>().UseObject();
                    }
                }
            }

        }
        else if (at == ActiveType.Leech)
        {
            if (GetComponent<TriggerControl>())
            {
                // A used leech gets its falling state back: gravity on, a non-kinematic body, the
                // "isDrop" animation, and isNav cleared on LeechAI.
                if (GetComponent<TriggerControl>().isUsed)
                {
                    GetComponent<Rigidbody>().useGravity = true;
                    GetComponent<Rigidbody>().isKinematic = false;
                    GetComponent<Animator>().SetBool("isDrop", true);
                    GetComponent<LeechAI>().isNav = false;
                }
            }
        }
        else if (at == ActiveType.USB)
        {
            if (GetComponent<MeshRenderer>())
            {
                // A disabled MeshRenderer is what triggers InventoryItem.GetUSB here. With the
                // renderer enabled, nothing happens.
                if (!GetComponent<MeshRenderer>().enabled)
                    GetComponent<InventoryItem>().GetUSB();
            }

        }
        else if (at == ActiveType.MinHo)
        {
            // Sets the AI to the Normal detect state, clears isNav, and enables the NavMeshAgent
            // and the "isStart" animation so the AI can resume.
            if (GameManager.instance.MinHoStart)
            {
                GetComponent<MinhoAI>().enabled = true;
                GetComponent<MinhoAI>().ds = MinhoAI.DetectState.Normal;
                GetComponent<MinhoAI>().isNav = false;
                GetComponent<NavMeshAgent>().enabled = true;
                GetComponent<Animator>().SetBool("isStart", true);
            }
        }
        else if (at == ActiveType.PrisonFuse)
        {
            if (GetComponent<TriggerControl>())
            {
                if (GetComponent<TriggerControl>().isUsed)
                {
                    // This fuse's own collider and outline are turned off, so it can no longer be
                    // picked as a target, and its linked object is shown.
                    GetComponent<BoxCollider>().enabled = false;
                    GetComponent<Outline>().enabled = false;
                    GetComponent<TriggerControl>().fortriggergameobject.SetActive(true);
                    // Each used fuse found at load adds one, so FuseCount grows by the number of
                    // used fuses in the scene.
                    GameManager.instance.FuseCount += 1;
                    // Checks exactly the first three Arrayobj entries, so the array needs at least
                    // three. Only entries whose collider is off and whose TriggerControl is unused
                    // are made interactable again.
                    for (int i = 0; i < 3; i++)
                    {
                        if (!GetComponent<TriggerControl>().Arrayobj[i].GetComponent<BoxCollider>().enabled && !GetComponent<TriggerControl>().Arrayobj[i].GetComponent<TriggerControl>().isUsed)
                        {
                            GetComponent<TriggerControl>().Arrayobj[i].GetComponent<BoxCollider>().enabled = true;
                            GetComponent<TriggerControl>().Arrayobj[i].GetComponent<Outline>().enabled = true;
                        }
                    }
                }

            }

        }
        else if (at == ActiveType.PrisonWater)
        {
            if (GameManager.instance.FloorState >= 5)
            {
                gameObject.SetActive(true);
            }
            else
                gameObject.SetActive(false);
        }
        else if (at == ActiveType.BloodWay)
        {
            if (GameManager.instance.isSchoolUSB)
            {
                gameObject.SetActive(true);
            }
            else
                gameObject.SetActive(false);
        }
        else if (at == ActiveType.TapeDoor)
        {
            // The threshold is more than one tape, so a TapeCount of 2 or more opens the door.
            // CautionTape uses the same test, so the tape disappears at the same moment.
            if (GameManager.instance.TapeCount > 1)
            {
                gameObject.tag = "DynamicObject";
                // Layer is set by number here, whereas the BBKey branch looks its layer up by
                // name.
                gameObject.layer = 10;
                gameObject.GetComponent<DynamicObject>().enabled = true;
            }
        }
        else if (at == ActiveType.CautionTape)
        {
            if (GameManager.instance.TapeCount > 1)
            {
                gameObject.SetActive(false);
            }
        }
        else if(at == ActiveType.Dolly)
        {
            // dollStart 1 sets animation state 1 at once, and 2 runs DollWait. Any other value
            // leaves the animator alone.
            if(GameManager.instance.dollStart ==1)
            {
                GetComponent<Animator>().SetInteger("dollState", 1);
            }
            else if (GameManager.instance.dollStart == 2)
            {
                StartCoroutine(DollWait());
            }
        }
        else if (at == ActiveType.BatteryImage)
        {
            GameObject gameManager = GameObject.FindGameObjectWithTag("GameManager");
            // Item ID 21 in the inventory sets this UI Image to plain white.
            if (gameManager.GetComponent<Inventory>().CheckItemIDInventory(21))
            {
                GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f);
            }
        }
        else if (at == ActiveType.SaveRoomCenterTwo)
        {
            if (GameManager.instance.isinSaveRoom2F)
            {
                GetComponent<DynamicObject>().UnlockDoor();
            }
        }
        else if (at == ActiveType.XRoom)
        {
            if (GameManager.instance.isXRoomStart)
            {
                gameObject.SetActive(true);
            }
            else
                gameObject.SetActive(false);
        }
        else if (at == ActiveType.SullyClothes)
        {
            GameObject gameManager = GameObject.FindGameObjectWithTag("GameManager");
            Inventory Inven = gameManager.GetComponent<Inventory>();
            // Item ID 50 in the inventory turns on the BoxCollider of the TriggerControl's
            // fortriggergameobject, so that object can be triggered.
            if (Inven.CheckItemIDInventory(50))
            {
                GetComponent<TriggerControl>().fortriggergameobject.GetComponent<BoxCollider>().enabled = true;
            }
        }
        yield return null;
    }
    /// <summary>
    /// Steps the doll through animation state 1, then to state 2 after two seconds. From dollStart
    /// 2, state 2 is reached about WaitTime + 2 seconds after Awake.
    /// </summary>
    IEnumerator DollWait()
    {
        GetComponent<Animator>().SetInteger("dollState", 1);
        yield return new WaitForSeconds(2f);
        GetComponent<Animator>().SetInteger("dollState", 2);
        yield return null;
    }
}
