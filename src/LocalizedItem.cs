/*
 * Fills the sibling ExamineItem's name from key and the InventoryItem's message from key plus
 * _Hint.
 */
using UnityEngine;

public class LocalizedItem : MonoBehaviour
{
    public string key;
    string text;
    string textHint;
    public void LoadText()
    {
        text = LocalizationManager.instance.GetLocalizedValue(key);
        GetComponent<ExamineItem>().examineObjectName = text;
        textHint = LocalizationManager.instance.GetLocalizedValue(key + "_Hint");
        GetComponent<InventoryItem>().message = textHint;
    }
}
