/*
 * Turns kerning on the attached TextMeshProUGUI off and back on at start. Pressing O disables
 * kerning and pressing P enables it.
 */
using UnityEngine;
using TMPro;

public class TextMeshOnOff : MonoBehaviour
{
    TextMeshProUGUI tmpu;

    void Start()
    {
        tmpu = GetComponent<TextMeshProUGUI>();
        // The off-then-on pair leaves kerning enabled when Start ends.
        tmpu.enableKerning = false;
        tmpu.enableKerning = true;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {
            Debug.Log("왜안되누");
            tmpu.enableKerning = false;
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            Debug.Log("허허허");
            tmpu.enableKerning = true;
        }
    }
}
