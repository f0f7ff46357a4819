/*
 * Loads the localization file that matches the language saved in PlayerPrefs during Awake, then
 * overwrites each entry of the sibling TipsManager's Tips array with its localized text.
 */
using UnityEngine;

public class LoadLocalize : MonoBehaviour
{
    string loadLanguage;
    void Awake()
    {
        loadLanguage = PlayerPrefs.GetString("Language");
        // Only the English and Korean values load a file; any other saved value, including no
        // saved language, loads nothing before the tips are rewritten.
        if (loadLanguage == "ENGLISH")
        {
            LocalizationManager.instance.LoadLocalizedText("localize_en.json");
        }

        else if (loadLanguage == "한국어")
        {
            LocalizationManager.instance.LoadLocalizedText("localize_ko.json");
        }
        ChangeTips();
    }
    private void Start()
    {
        
    }
    private void Update()
    {
      
    }
    
    private void ChangeTips()
    {
        string[] LocalizdeTips=GetComponent<TipsManager>().Tips;

        for (int i=0;i<LocalizdeTips.Length;i++)
        {
             // Keys are Tip_ plus the index, so element 2 reads Tip_2.
             LocalizdeTips[i] = LocalizationManager.instance.GetLocalizedValue("Tip_" + i);
        }
    }
}
