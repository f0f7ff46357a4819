using UnityEngine;

public class BrightControl : MonoBehaviour
{
    private Light MainLight;
    // Start is called before the first frame update
    void Start()
    {
        MainLight = GetComponent<Light>();
    }
    
    void Update()
    {
        // Applied every frame so a brightness setting change shows at once.
        MainLight.intensity = GameManager.instance.BrightValue;
    }
}
