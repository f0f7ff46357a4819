/*
 * Saves and loads the player's position, rotation, item list and key states as JSON. Update polls
 * two GameManager flags every frame. When isSave is set, it builds a SaveData, writes it to a file
 * under Application.persistentDataPath and clears the flag. When isLoad is set, it requests the
 * "Loading" scene and fills GameManager's position, rotation, item and key fields back from the
 * file.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

public class Serializer : MonoBehaviour
{
    public SaveData copy;
    /// <summary>
    /// Static, so every Serializer shares one save file name. It must be set before a save or load
    /// runs.
    /// </summary>
    public static string SAVE_FILE;
    public GameObject player;
    public string filename;

    private void Start()
    {
    }

    private void Update()
    {
        if (GameManager.instance.isSave)
        {
            SaveData new_data = new SaveData()
            {
                position = player.transform.position,
                rotation = player.transform.rotation,
                inventory = new List<int>(),
                Key = new List<int>()
            };
            // Copies the lists element by element, so the saved data holds its own lists separate
            // from GameManager's.
            for(int i =0; i < GameManager.instance.isItem.Count; i++)
            {
                new_data.inventory.Add(GameManager.instance.isItem[i]);
            }
            for(int i = 0; i < GameManager.instance.KeyState.Count; i++)
            {
                new_data.Key.Add(GameManager.instance.KeyState[i]);
            }
            string value = JsonUtility.ToJson(new_data);
            filename = Path.Combine(Application.persistentDataPath, SAVE_FILE);
            // Any existing save is deleted, then the file is rewritten in full. Only one save slot
            // is kept.
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
            File.WriteAllText(filename, value);
            Debug.Log("Player saved to " + filename);
            // Clearing the flag makes each save request write once, not once per frame.
            GameManager.instance.isSave = false;
        }

        if (GameManager.instance.isLoad)
        {
            // SceneManager.LoadScene does not switch scenes until the next frame, so the restore
            // below still runs in this Update.
            SceneManager.LoadScene("Loading");
            // The lists are emptied first so loaded entries replace the current ones instead of
            // being added after them.
            GameManager.instance.isItem.Clear();
            GameManager.instance.KeyState.Clear();
            // Builds the same path as the save step, with "/" in place of Path.Combine.
            string value = File.ReadAllText(Application.persistentDataPath + "/" + SAVE_FILE);
            copy = JsonUtility.FromJson<SaveData>(value);
            Debug.Log(copy);
            GameManager.instance.PlayerPosition = copy.position;
            GameManager.instance.PlayerRotation = copy.rotation;
            for(int a = 0; a < copy.Key.Count; a++)
            {
                GameManager.instance.KeyState.Add(copy.Key[a]);
            }
            for (int i = 0; i < copy.inventory.Count; i++)
            {
                GameManager.instance.isItem.Add(copy.inventory[i]);
            }
        }
    }
}
