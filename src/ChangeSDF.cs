using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ChangeSDF : MonoBehaviour
{
    public TMP_FontAsset Font_Kor;
    public TMP_FontAsset Font_Eng;

    public Text text;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // This runs every frame so the font follows the language label as it changes; labels other
        // than these two keep the current font.
        if (text.text == "한국어")
        {
            GetComponent<TextMeshProUGUI>().font = Font_Kor;
        }
        else if (text.text == "ENGLISH")
        {
            GetComponent<TextMeshProUGUI>().font = Font_Eng;
        }
        else
        {

        }

    }
}
