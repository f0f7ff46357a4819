/*
 * Flickers a Light: it flashes six times at random intensities from 2 to 3, spaced by a fixed
 * interval chosen in Start, then stays dark for a random pause and repeats. The first pause is up
 * to 2 seconds and later ones up to 1 second.
 */
using UnityEngine;

public class LightControl : MonoBehaviour
{
    private Light light;
    private int lightcount;
    private float lighttimer;
    private float darkTimer;
    private float flashInterval;
    private float darkDuration;
    private float intensity;

    // Start is called before the first frame update
    void Start()
    {
        lightcount = 0;
        light = GetComponent<Light>();                      
        flashInterval = Random.Range(0f, 0.1f);
        darkDuration = Random.Range(0f, 2f);
    }

    // Update is called once per frame
    void Update()
    {
        // lightcount runs from 0 to 5, giving six flashes; a new intensity is drawn every frame
        // but applied only when the interval elapses.
        if(lightcount <= 5)
        {
            lighttimer += Time.smoothDeltaTime;            
            intensity = Random.Range(2f, 3f);
            if(lighttimer >= flashInterval)
            {
                light.intensity = intensity;
                lighttimer = 0.0f;
                lightcount++;
            }            
        }else{
            // The light stays dark for the whole pause.
            light.intensity = 0;
            darkTimer += Time.smoothDeltaTime;
            if(darkTimer >= darkDuration)
            {
                darkDuration = Random.Range(0f, 1f);
                lightcount = 0;
                lighttimer = 0;
                darkTimer = 0;
            }
        }
    }
}
