using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each frame, swaps the mesh material to match the language label. Any other text leaves the
/// current material.
/// </summary>
public class MaterialSwitcher : MonoBehaviour
{
    public Material Eng;
    public Material Kor;
    public Text Label;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Label.text == "ENGLISH")
        {
            GetComponent<SkinnedMeshRenderer>().material = Eng;
        }
        else if(Label.text == "한국어")
        {
            GetComponent<SkinnedMeshRenderer>().material = Kor;
        }else
        {
            
        }
    }
}
