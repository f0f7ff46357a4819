using UnityEngine;
using UnityEngine.UI;

public class ChangeImage : MonoBehaviour
{
    public Sprite Korea;
    public Sprite English;

    public string LoadLanguage;

    void Awake()
    {
        // PlayerPrefs에서 string 불러오기
        LoadLanguage = PlayerPrefs.GetString("Language");

        // Language is matched exactly as saved; any other value, including a missing key, keeps
        // the sprite set in the scene.
        if(LoadLanguage =="ENGLISH")
        {
            GetComponent<Image>().sprite = English;
        }
        else if (LoadLanguage  == "한국어")
        {
            GetComponent<Image>().sprite = Korea;
        }
        else
        {

        }
    }

    // Start is called before the first frame update
    void Start()
    {
   
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
