/*
 * Reacts to colliders entering and leaving this trigger. Outside map mode it shows the first child
 * of OptimizeActive objects, or the grandchild of OptimizeHR objects once SampleCount reaches 5.
 * Leaving hides them again. In map mode any entering collider starts a fade instead.
 */
using UnityEngine;

public class ObjectActive : MonoBehaviour
{
    public FadeManager fm;
    private void OnTriggerEnter(Collider other)
    {   
        if(!GameManager.instance.isMap)
        {
            if(other.CompareTag("OptimizeActive"))
            {
                other.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if(other.CompareTag("OptimizeHR"))
            {
                // Exit uses the same threshold, so a grandchild shown here is hidden again on
                // exit.
                if(GameManager.instance.SampleCount >= 5)
                {
                    other.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                }
            }
        }
        else
        {
            FadeStart();
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("OptimizeActive"))
        {
            other.transform.GetChild(0).gameObject.SetActive(false);
        }
        else if(other.CompareTag("OptimizeHR"))
        {
            if(GameManager.instance.SampleCount >= 5)
            {
                other.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Clearing isMap means only the first trigger entry in map mode starts the fade.
    /// </summary>
    private void FadeStart()
    {
        fm.func_n = FadeManager.funcname.TrickLoadings;
        fm.isStart = true;
        GameManager.instance.isMap = false;
    }
}
