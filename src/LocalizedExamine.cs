/*
 * Localizes an ExamineItem on the same object, writing either its object name or its paper text
 * depending on its examine type.
 */
using UnityEngine;

public class LocalizedExamine : MonoBehaviour
{
    public string key;
    private void OnEnable()
    {
        // Skips the update until LocalizationManager has loaded text, so ChangeText must be called
        // again later if the object is enabled earlier.
        if (LocalizationManager.instance.localizedText != null)
        {
            ChangeText();
        }
    }
    public void ChangeText()
    {
        ExamineItem item=GetComponent<ExamineItem>();
        if (item.examineType==ExamineType.Item)
        {
            item.examineObjectName = LocalizationManager.instance.GetLocalizedValue(key);
            // Literal backslash-n sequences in the data become real line breaks.
            item.examineObjectName = item.examineObjectName.Replace("\\n","\n");
        }
        else
        {
            item.paperReadText = LocalizationManager.instance.GetLocalizedValue(key);
            item.paperReadText = item.paperReadText.Replace("\\n", "\n");
        }
    }
}
