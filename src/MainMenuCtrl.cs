using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu placeholder with no behaviour yet.
/// </summary>
public class MainMenuCtrl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
