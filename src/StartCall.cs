/*
 * Mirrors whether this component is enabled into GameManager.isFlashLightOn. On the object named
 * "FlashlightArms_Anim" it also shows a mission text when it starts.
 */
using UnityEngine;

public class StartCall : MonoBehaviour
{
    private void OnEnable()
    {
        GameManager.instance.isFlashLightOn = true;
    }

    private void OnDisable()
    {
        GameManager.instance.isFlashLightOn = false;

    }

    void Start()
    {
        if (this.gameObject.name == "FlashlightArms_Anim")
        {
            MissionControl mc = GetComponent<MissionControl>();
            // Needs a MissionControl on the same object, whose MissionScripts and TextKeyValue
            // supply the text display.
            mc.MissionScripts.MissionText("2.Mystery School", false, mc.TextKeyValue, 1f, 1f);
        }
    }

    
}
