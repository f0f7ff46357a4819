/*
 * Sets GameManager's shared endanim flag when EndOpenAnim is called.
 */
using UnityEngine;

public class OptionInit : MonoBehaviour
{
    public void EndOpenAnim()
    {
        GameManager.instance.endanim = true;
    }
}
