/*
 * Turns the assigned TextMeshPro label white on ChangeEnter and back to dark red (RGB 133/255, 0,
 * 0) on ChangeExit.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIColorChange : MonoBehaviour 
{
    public TextMeshProUGUI text;
    public void ChangeEnter()
    {
        text.GetComponent<TextMeshProUGUI>().color = Color.white;
    }
    public void ChangeExit()
    {
        text.GetComponent<TextMeshProUGUI>().color = new Color(133/255f,0,0,1);
    }
    void Start()
    {

    }
    void Update()
    {

    }
}
