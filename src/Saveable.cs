/*
 * Unity component holding a unique name and a between-scene flag.
 */
using UnityEngine;

public class Saveable : MonoBehaviour
{

    public string uniqueName;
    public bool betweenScene;
}
