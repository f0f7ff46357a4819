/*
 * Activates brokenNotebook every time this object is enabled, including the first time.
 */
using UnityEngine;
using BNG;
public class WaterFallStart : MonoBehaviour
{
    public GameObject brokenNotebook;
    private void OnEnable()
    {
        brokenNotebook.SetActive(true);
    }
}
