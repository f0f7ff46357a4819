/*
 * Holds one public flag, isCall, for other scripts to set and read.
 */
using UnityEngine;

public class ObjectManager : MonoBehaviour
{
    public bool isCall;
}
