/*
 * Loads a localized string by key into the sibling DynamicObject's custom locked text.
 */
using UnityEngine;

public class LocalizedDynamic : MonoBehaviour
{
    public string key;
    string text;

    public void LoadText()
    {
        text = LocalizationManager.instance.GetLocalizedValue(key);
        // The text is replaced only when CustomLockedText is already non-empty.
        if (GetComponent<DynamicObject>().CustomLockedText != string.Empty)
        {
            GetComponent<DynamicObject>().CustomLockedText = text;
        }
    }
}
