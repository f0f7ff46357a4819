/*
 * Shows the localized mission text for a given key on this object's TextMeshProUGUI.
 */
using UnityEngine;
using TMPro;

public class LocalizeedMission : MonoBehaviour
{
    TextMeshProUGUI text;
    public void ChangeMission(string key)
    {
        text = GetComponent<TextMeshProUGUI>();
        string mission=LocalizationManager.instance.GetLocalizedValue(key);
        text.text = mission;
    }
}
