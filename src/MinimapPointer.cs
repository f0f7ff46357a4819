/*
 * Tracks which room trigger this object overlaps and reports that room on a minimap. Two Inspector
 * arrays of room colliders, one per floor, pair index by index with marker Transforms and a fixed
 * place label for each. While any listed collider overlaps this one, OnTriggerStay keeps
 * GameManager.instance.isInRoom true. When MapControl.isSelect is set, it also moves the pointer
 * to the matching marker and writes the label. OnTriggerExit clears the flag, hides the pointer
 * and empties the text. Update hides the pointer whenever MapControl's map object is inactive. The
 * second-floor collider at index 6 also sets and clears GameManager.instance.isinSaveRoom2F.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class MinimapPointer : MonoBehaviour
{
    [Header("Mini Map")]
    public GameObject mapControl;
    /// <summary>
    /// Marker moved onto the current room's position, and shown only while selection is on and a
    /// listed room is overlapped.
    /// </summary>
    public GameObject pointer;
    /// <summary>
    /// Shows the label of the room the pointer marks. It is emptied on start and on leaving any
    /// listed room.
    /// </summary>
    public TextMeshProUGUI tmpro;
    /// <summary>
    /// The stay and exit chains use indices 0 to 12 directly, so each array needs at least 13
    /// entries. colliders1F[i] pairs with positions1F[i], and the same holds for the second floor.
    /// </summary>
    public Collider[] colliders1F = new Collider[13];
    public Collider[] colliders2F = new Collider[13];

    /// <summary>
    /// Marker positions for the minimap pointer, index-matched to the collider arrays above. The
    /// pointer's world position is copied from these.
    /// </summary>
    public Transform[] positions1F = new Transform[13];
    public Transform[] positions2F = new Transform[13];

	
	/// <summary>
	/// Starts with the pointer hidden and no label, so nothing shows until a room is overlapped
	/// with selection on.
	/// </summary>
	void Start()
	{
        pointer.SetActive(false);
        tmpro.text = string.Empty;
    }

    void Update()
    {
        // Only the pointer is hidden here and the label is left as it was. GetComponent runs each
        // frame, so mapControl must keep its MapControl.
        if(!mapControl.GetComponent<MapControl>().map.activeSelf)
        {
            pointer.SetActive(false);
        }
    }
    /// <summary>
    /// Unity calls this on every physics step while another collider overlaps this one. Everything
    /// here is re-applied continuously rather than once on entry.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        // A match anywhere in either array marks a room as occupied, whether or not isSelect is
        // set.
        for(int i=0;i < colliders1F.Length; i++)//m트리거 감지용
        {
            if(other.Equals(colliders1F[i]))
            {
                GameManager.instance.isInRoom = true;
            }
        }
        for (int i = 0; i < colliders2F.Length; i++)
        {
            if (other.Equals(colliders2F[i]))
            {
                GameManager.instance.isInRoom = true;
            }

        }
        // Index 6 of the second-floor array doubles as the save-room trigger. This check does not
        // depend on selection either.
        if (other.Equals(colliders2F[6]))
        {
            GameManager.instance.isinSaveRoom2F = true;
        }
        // The pointer moves and the label changes only while isSelect is on. The chain stops at
        // the first match and checks floor 1 before floor 2. For example, overlapping
        // colliders2F[3] puts the pointer at positions2F[3] and shows the C-1 label.
        if (mapControl.GetComponent<MapControl>().isSelect)
        {
            if(other.Equals(colliders1F[0]))
            {
                GameManager.instance.isInRoom = true;
                // The marker is placed by copying the Transform's world position, so markers must
                // sit where they should appear on the minimap.
                pointer.transform.position = positions1F[0].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : A-A";
            }
            else if (other.Equals(colliders1F[1]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions1F[1].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : Visible Room";
            }
            else if (other.Equals(colliders1F[2]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions1F[2].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : Wearhouse ";
            }
            else if (other.Equals(colliders1F[3]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions1F[3].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : A-O";
            }
            else if (other.Equals(colliders1F[4]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions1F[4].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : A-B";
            }
            else if (other.Equals(colliders1F[5]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions1F[5].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : Toilet(Male)";
            }
            else if (other.Equals(colliders1F[6]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions1F[6].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : Toilet(Female)";
            }
            else if (other.Equals(colliders1F[7]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions1F[7].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : Library";
            }
            else if (other.Equals(colliders1F[8]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions1F[8].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : Locker Room";
            }
            else if (other.Equals(colliders1F[9]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions1F[9].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : B-O";
            }
            else if (other.Equals(colliders1F[10]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions1F[10].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : B-B";
            }
            else if (other.Equals(colliders1F[11]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions1F[11].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : Wearhouse 2";
            }
            else if (other.Equals(colliders1F[12]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions1F[12].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : Wearhouse 3";
            }
            else if (other.Equals(colliders2F[0]))
            {
                // Floor 2 entries are reached only when none of the 13 floor 1 colliders matched.
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions2F[0].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : Wearhouse";
            }
            else if (other.Equals(colliders2F[1]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions2F[1].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : A-O Lab";
            }
            else if (other.Equals(colliders2F[2]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions2F[2].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : Wearhouse 2";
            }
            else if (other.Equals(colliders2F[3]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions2F[3].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : C-1";
            }
            else if (other.Equals(colliders2F[4]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions2F[4].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : B-O Lab";
            }
            else if (other.Equals(colliders2F[5]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions2F[5].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : Hidden Room";
            }
            else if (other.Equals(colliders2F[6]))
            {
                // This is the same collider that set isinSaveRoom2F above. Here it gets the usual
                // pointer and label treatment.
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions2F[6].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : C-2";
            }
            else if (other.Equals(colliders2F[7]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions2F[7].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : O-O";
            }
            else if (other.Equals(colliders2F[8]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions2F[8].position;
                pointer.SetActive(true);
                tmpro.text = "Prison";
            }
            else if (other.Equals(colliders2F[9]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions2F[9].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE : torture chamber";
            }
            else if (other.Equals(colliders2F[10]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions2F[10].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE :Morgue";
            }
            else if (other.Equals(colliders2F[11]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions2F[11].position;
                pointer.SetActive(true);
                tmpro.text = "PLACE :Toilet(male)";
            }
            else if (other.Equals(colliders2F[12]))
            {
                GameManager.instance.isInRoom = true;
                pointer.transform.position = positions2F[12].position;
                pointer.SetActive(true);
                tmpro.text = "Toilet(Female)";
            }
        }
    }

    /// <summary>
    /// Unity calls this once when an overlap ends. It undoes what OnTriggerStay set for that
    /// collider.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        // Leaving any listed room clears isInRoom. If another listed room still overlaps, its
        // OnTriggerStay sets the flag back on the next physics step.
        for (int i = 0; i < colliders1F.Length; i++)//m트리거 감지용
        {
            if (other.Equals(colliders1F[i]))
            {
                GameManager.instance.isInRoom = false;
            }
        }
        for (int i = 0; i < colliders2F.Length; i++)
        {
            if (other.Equals(colliders2F[i]))
            {
                GameManager.instance.isInRoom = false;
            }
        }
        // Clears the save-room flag. The index 6 branch below clears it again.
        if (other.Equals(colliders2F[6]))
        {
            GameManager.instance.isinSaveRoom2F = false;
        }

        // Unlike OnTriggerStay, hiding the pointer and clearing the label here does not depend on
        // isSelect. So a pointer shown earlier is removed even if selection was turned off in the
        // meantime.
        if (other.Equals(colliders1F[0]))
        {
            // The flag was already cleared by the loops above. Each branch sets it again, which
            // leaves the same result.
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders1F[1]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders1F[2]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders1F[3]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders1F[4]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders1F[5]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders1F[6]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders1F[7]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders1F[8]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders1F[9]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders1F[10]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders1F[11]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders1F[12]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders2F[0]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders2F[1]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders2F[2]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders2F[3]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders2F[4]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders2F[5]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders2F[6]))
        {
            // Same steps as the other exits, with the save-room flag reset once more.
            GameManager.instance.isInRoom = false;
            tmpro.text = string.Empty;
            pointer.SetActive(false);
            GameManager.instance.isinSaveRoom2F = false;
        }
        else if (other.Equals(colliders2F[7]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders2F[8]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders2F[9]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders2F[10]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders2F[11]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
        else if (other.Equals(colliders2F[12]))
        {
            GameManager.instance.isInRoom = false;
            pointer.SetActive(false);
            tmpro.text = string.Empty;
        }
    }
}
