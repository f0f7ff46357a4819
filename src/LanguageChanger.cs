/*
 * Reads the label text on LanguageSelect from either a Text or a TextMeshProUGUI, loads the
 * matching localization json through LocalizationManager and stores the choice in PlayerPrefs
 * under "Language". It then asks every localized component found in the scene, and the
 * InteractManager if one exists, to reload its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageChanger : MonoBehaviour
{
    public GameObject LanguageSelect;
    public InteractManager interactManager;
    private string text;
    private string fileName;

    private void Awake()
    {
        // Found once in Awake; it can be null when no InteractManager exists, which ChangeText
        // checks.
        interactManager = FindObjectOfType(typeof(InteractManager)) as InteractManager;
    }

    public void LanguageChange()
    {
        // Falls back to TextMeshPro when the object has no uGUI Text.
        if(LanguageSelect.GetComponent<Text>() != null)
        {
            text = LanguageSelect.GetComponent<Text>().text;
        }else
        {
            text = LanguageSelect.GetComponent<TMPro.TextMeshProUGUI>().text; 
        }
        
        // Only these two labels load or save anything; any other text changes nothing here, but
        // ChangeText still runs.
        if(text == "ENGLISH")
        {
            LocalizationManager.instance.LoadLocalizedText("localize_en.json");
            PlayerPrefs.SetString("Language", "ENGLISH");
            Debug.Log("Load English");
        }else if(text == "한국어")
        {
            LocalizationManager.instance.LoadLocalizedText("localize_ko.json");
            PlayerPrefs.SetString("Language", "한국어");
            Debug.Log("Load Korean");
        }

        ChangeText();
    }

    public void ChangeText()
    {
        // FindObjectsOfType returns only active objects, so inactive ones are not refreshed by
        // this pass.
        LocalizedText[] localizedTexts = FindObjectsOfType<LocalizedText>();
        foreach(LocalizedText o in localizedTexts)
        {
            o.gameObject.GetComponent<LocalizedText>().LoadText();
        }
        LocalizedItem[] localizedItems = FindObjectsOfType<LocalizedItem>();
        foreach(LocalizedItem i in localizedItems)
        {
            i.gameObject.GetComponent<LocalizedItem>().LoadText();
        }
        LocalizedExamine[] localizedExamines = FindObjectsOfType<LocalizedExamine>();
        foreach(LocalizedExamine o in localizedExamines)
        {
            o.gameObject.GetComponent<LocalizedExamine>().ChangeText();
        }

        LocalizedDynamic[] localizedDynamic = FindObjectsOfType<LocalizedDynamic>();
        foreach(LocalizedDynamic i in localizedDynamic)
        {
            i.gameObject.GetComponent<LocalizedDynamic>().LoadText();
        }

        LocalizedInventory[] localizedInventory = FindObjectsOfType<LocalizedInventory>();
        foreach(LocalizedInventory o in localizedInventory)
        {
            o.gameObject.GetComponent<LocalizedInventory>().LoadText();
        }

        if(interactManager != null)
        {
            interactManager.InteractText();
        }
    }

    
}
