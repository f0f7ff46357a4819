/*
 * Looks up the localized string for key and writes it into this object's InventoryItem message.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedInventory : MonoBehaviour
{


	public string key;


	private string text;
    private string textHint;


	public void LoadText()
	{
		text = LocalizationManager.instance.GetLocalizedValue(key);
        GetComponent<InventoryItem>().message = text;
    }
}
