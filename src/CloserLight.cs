using UnityEngine;

public class CloserLight : MonoBehaviour
{
    public Light SpotLight;

    public Light PointLight;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Any collider in the trigger turns the light on, not only the player.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {

        PointLight.enabled = true;

    }

    private void OnTriggerExit(Collider other)
    {


        PointLight.enabled = false;
    }
}
