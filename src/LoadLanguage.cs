using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Persists across scene loads and copies the label text, so the chosen language text is there in
/// later scenes.
/// </summary>
public class LoadLanguage : MonoBehaviour
{
    public Text text;
    public string LoadText;

    private void Awake() 
    {
        // Passing the component instead of the GameObject still keeps its whole GameObject alive
        // through scene loads.
        DontDestroyOnLoad(this);    
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(text != null)
        {
            LoadText = text.text;
        }
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
