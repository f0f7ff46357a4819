/*
 * Holds green and red LED objects, their on and off materials and two trigger objects for other
 * scripts.
 */
using UnityEngine;

public class MaterialControl : MonoBehaviour
{
    public GameObject Green;
    public GameObject Red;
    public Material GreenOn;
    public Material RedOn;
    public Material LedOff;
    public GameObject fortriggergameobject;
    public GameObject fortriggergameobject2;
}
