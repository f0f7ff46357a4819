/*
 * Sets a TextMeshPro or legacy UI Text component on the same object to the localized value of key.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LocalizedText : MonoBehaviour
{
    public string key;
    TextMeshProUGUI textMeshPro;
    Text text;
    private void OnEnable()
    {
        
        // Does nothing until text is loaded, so LoadText must be called later in that case.
        if (LocalizationManager.instance.localizedText != null)
        {
            LoadText();
        }
    }
    public void LoadText()
    {
        // TextMeshPro takes precedence; the legacy Text is used only when no TextMeshProUGUI
        // exists.
        if (GetComponent<TextMeshProUGUI>()!=null)
        {
            textMeshPro = GetComponent<TextMeshProUGUI>();
            textMeshPro.text = LocalizationManager.instance.GetLocalizedValue(key);
        }
        else
        {
            text = GetComponent<Text>();
            text.text= LocalizationManager.instance.GetLocalizedValue(key);
        }
    }
}
