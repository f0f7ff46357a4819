using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Language text singleton; a second instance only logs and does not replace the first.
/// </summary>
public class LocalizationManager : MonoBehaviour {

    public static LocalizationManager instance;

    /// <summary>
    /// Null until a language file is loaded.
    /// </summary>
    public Dictionary<string, string> localizedText;

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.Log("null data");
        }
    }

    /// <summary>
    /// Reads StreamingAssets/fileName and replaces the loaded text with its items.
    /// </summary>
    public void LoadLocalizedText(string fileName)
    {
        string filePath = Path.Combine(Application.streamingAssetsPath, fileName);
        if (!File.Exists(filePath))
        {
            Debug.LogError("Cannot find file " + filePath);
            return;
        }
        LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(File.ReadAllText(filePath));
        localizedText = new Dictionary<string, string>();
        foreach (LocalizationItem item in loadedData.items)
        {
            localizedText[item.key] = item.value;
        }
        Debug.Log("Data loaded, dictionary contains: " + localizedText.Count + " entries");
    }

    /// <summary>
    /// A key with no text, or no loaded file, gives the key itself.
    /// </summary>
    public string GetLocalizedValue(string key)
    {
        if (localizedText != null && localizedText.TryGetValue(key, out string value))
        {
            return value;
        }
        return key;
    }
}
