/*
 * Replaces the title and description of each item in an inventory database with localized text,
 * keyed by the item's index in the list.
 */
using UnityEngine;

public class LocalizedDatabase : MonoBehaviour
{
    public InventoryScriptable dataBase;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void changeDatabase()
    {
        for (int i = 0; i < dataBase.ItemDatabase.Count; i++)
        {
            // Entries with an empty title get an empty description and are skipped; others use
            // keys such as 3_Title and 3_Des for the item at index 3.
            if (dataBase.ItemDatabase[i].Title == string.Empty)
            {
                dataBase.ItemDatabase[i].Title = string.Empty;
                dataBase.ItemDatabase[i].Description = string.Empty;
                continue;
            }
            string title=LocalizationManager.instance.GetLocalizedValue(i.ToString()+"_Title");
            string description= LocalizationManager.instance.GetLocalizedValue(i.ToString() + "_Des");
            dataBase.ItemDatabase[i].Title = title;
            dataBase.ItemDatabase[i].Description = description;
        }
    }
}
