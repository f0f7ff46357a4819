using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class AlphaCtrl : MonoBehaviour
{
    TextMeshProUGUI tm;
    Image img;
    // Start is called before the first frame update
    void Start()
    {
        tm = GetComponent<TextMeshProUGUI>();
        img = transform.parent.GetComponent<Image>();

    }

    // Update is called once per frame
    void Update()
    {
        // Only alpha comes from the parent image; the label keeps its own RGB.
        tm.color = new Color(tm.color.r, tm.color.g, tm.color.b, img.color.a);
    }
}
