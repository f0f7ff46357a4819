// Replacements for the horror-game asset kit's scripts that the game calls. They are not the kit:
// each holds only the members the game's scripts use, written from those callers, doing their work
// plainly (no UI art, no input remapping screens).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Shows the dead panel and the save notice, and changes scene.</summary>
public class HFPS_GameManager : MonoBehaviour
{
    public Inventory inventoryScript;
    public GameObject DeadPanel;
    public GameObject SaveNotification;

    public void ShowDeadPanel()
    {
        DeadPanel.SetActive(true);
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    public void ShowSaveNotification(float time)
    {
        SaveNotification.SetActive(true);
        StartCoroutine(HideSaveNotification(time));
    }

    IEnumerator HideSaveNotification(float time)
    {
        yield return new WaitForSeconds(time);
        SaveNotification.SetActive(false);
    }

    public void ChangeScene(string sceneName) => SceneManager.LoadScene(sceneName);
}

/// <summary>The player's health, movement state (0 idle) and oxygen gauge (1 full).</summary>
public class PlayerController : MonoBehaviour
{
    public float HP = 100;
    public int state;
    public float oxygenGage = 1;
}

public class MouseLook : MonoBehaviour
{
    public float sensitivityX = 2, sensitivityY = 2;
    public bool LookStart = true;
}

public class CameraBloodEffect : MonoBehaviour
{
    public float bloodAmount;
    public float distortion;
}

public class Blur : MonoBehaviour
{
    public int iterations = 3;
    public float blurSpread = 0.6f;
}

public class Outline : MonoBehaviour { }

public class CustomTag : MonoBehaviour
{
    public string Tag;
}

public class TipsManager : MonoBehaviour
{
    public string[] Tips = new string[5];
}

/// <summary>Holds the IDs of the items the player carries.</summary>
public class Inventory : MonoBehaviour
{
    readonly List<int> items = new List<int>();
    public void AddItem(int itemID) => items.Add(itemID);
    public bool CheckItemIDInventory(int itemID) => items.Contains(itemID);
    public void RemoveItem(int itemID) => items.Remove(itemID);
    public void removeAllItem() => items.Clear();
}

/// <summary>A pickup in the world: its message, and the USB grant.</summary>
public class InventoryItem : MonoBehaviour
{
    public int InventoryID;
    public string message;

    /// <summary>Puts the USB into the Inventory, hides its mesh and counts it.</summary>
    public void GetUSB()
    {
        FindObjectOfType<Inventory>().AddItem(InventoryID);
        GetComponent<MeshRenderer>().enabled = false;
        GameManager.instance.USBCount++;
    }
}

public class InventoryScriptable : ScriptableObject
{
    [Serializable]
    public class Item
    {
        public string Title = "";
        public string Description = "";
    }
    public List<Item> ItemDatabase = new List<Item>();
}

/// <summary>Hands out the scene's kit scripts.</summary>
public class ScriptManager : MonoBehaviour
{
    public T GetScript<T>() where T : Component => GetComponent<T>() ?? FindObjectOfType<T>();
}

/// <summary>Key bindings by action name.</summary>
public class InputController : MonoBehaviour
{
    public Dictionary<string, KeyCode> bindings = new Dictionary<string, KeyCode>
    {
        ["Flashlight"] = KeyCode.F, ["Map"] = KeyCode.M, ["Next"] = KeyCode.RightArrow, ["Previous"] = KeyCode.LeftArrow
    };
    public bool HasInputs() => bindings.Count > 0;
    public KeyCode GetInput(string name) => bindings.TryGetValue(name, out KeyCode k) ? k : KeyCode.None;
}

/// <summary>Selects one hand item at a time through the items' Select and Deselect.</summary>
public class ItemSwitcher : MonoBehaviour
{
    public List<GameObject> ItemList = new List<GameObject>();
    public int currentItem = -1;
    public int currentLightObject;

    public void selectItem(int id)
    {
        if (currentItem >= 0 && currentItem != id) ItemList[currentItem].SendMessage("Deselect");
        currentItem = id;
        ItemList[id].SendMessage("Select");
    }
}

/// <summary>A door or lever: opens and closes unless it is locked.</summary>
public class DynamicObject : MonoBehaviour
{
    public enum type { Normal, Locked }
    public type useType;
    public bool isOpen;
    public bool isUnlocked = true;
    public string CustomLockedText = "";

    public void UseObject()
    {
        if (useType == type.Locked && !isUnlocked) return;
        isOpen = !isOpen;
        if (GetComponent<Animation>()) GetComponent<Animation>().Play();
    }

    public void UnlockDoor()
    {
        isUnlocked = true;
        useType = type.Normal;
    }

    /// <summary>A lever restored from a save stands in its used position.</summary>
    public void SaveLeverUse()
    {
        isOpen = true;
        GameManager.instance.LeverCount++;
    }
}

public enum ExamineType { Item, Paper }

public class ExamineItem : MonoBehaviour
{
    public ExamineType examineType;
    public string examineObjectName;
    public string paperReadText;
}

/// <summary>The interact prompt, shown in the loaded language.</summary>
public class InteractManager : MonoBehaviour
{
    public string UseKey = "Interact_Use";
    public TextMeshProUGUI InteractUI;

    public void InteractText() => InteractUI.text = LocalizationManager.instance.GetLocalizedValue(UseKey);
}

/// <summary>Writes the scene's Saveable objects to a save file in persistentDataPath, and raises
/// GameManager.isSave so the game's Serializer writes the chosen slot's file.</summary>
public class SaveGameHandler : MonoBehaviour
{
    public string SaveFile = "SaveGame.sav";

    [Serializable]
    class SavedObject
    {
        public string uniqueName;
        public bool active;
        public Vector3 position;
        public Quaternion rotation;
    }

    [Serializable]
    class SaveFileData
    {
        public string scene;
        public List<SavedObject> objects = new List<SavedObject>();
    }

    public void Save(bool allData)
    {
        SaveFileData data = new SaveFileData { scene = SceneManager.GetActiveScene().name };
        foreach (Saveable s in FindObjectsOfType<Saveable>())
            data.objects.Add(new SavedObject { uniqueName = s.uniqueName, active = s.gameObject.activeSelf, position = s.transform.position, rotation = s.transform.rotation });
        File.WriteAllText(Path.Combine(Application.persistentDataPath, SaveFile), JsonUtility.ToJson(data, true));
        Debug.Log("Game saved: " + data.objects.Count + " objects");
        GameManager.instance.isSave = true;
    }
}

/// <summary>Saves once each time isHit is raised.</summary>
public class Autosave : MonoBehaviour
{
    public bool isHit;

    void Update()
    {
        if (!isHit) return;
        isHit = false;
        FindObjectOfType<SaveGameHandler>().Save(true);
    }
}

public class DoorScript : MonoBehaviour
{
    [Serializable]
    public class KeySystem
    {
        public bool isUnlock;
    }
    public KeySystem keySystem = new KeySystem();
}
