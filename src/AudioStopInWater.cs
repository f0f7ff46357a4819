/*
 * Reacts, by its own object name, to entering a trigger tagged "Water Volume": it either hides a
 * linked object or stops its audio.
 */
using UnityEngine;
using BNG;
public class AudioStopInWater : MonoBehaviour
{ 
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Water Volume"))
        {
            if (gameObject.name == "PrisonCube")
            {
                GetComponent<TriggerControl>().fortriggergameobject.SetActive(false);
            }
            else if(gameObject.name == "noisecctv")
            {
                GetComponent<AudioSource>().Stop();
            }
        }
    }
}
