/*
 * Plays the English credit sequence by swapping the text and restarting this object's FadeManager
 * after fixed waits. The CustomTag value picks the branch: headings for "Title", names otherwise.
 * The heading branch also plays the frame Animation, then fades the logo text, and on a GameObject
 * tagged "Fire" has the HFPS_GameManager reached through TriggerControl load "MainMenu". The names
 * branch ends by fading the image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EndingCreDit : MonoBehaviour
{

    FadeManager fm;
    public float waitTime;

    public Animation FramePicture;

    public Image img;

    public TextMeshProUGUI logotxt;
    // Start is called before the first frame update
    void Start()
    {
        fm = GetComponent<FadeManager>();

        StartCoroutine(endCredit());
    }

    IEnumerator endCredit()
    {

        if(GetComponent<CustomTag>().Tag == "Title")
        {
            fm.isStart = true;

            yield return new WaitForSeconds(waitTime + 1.5f);

            SetTxt("Game Design", 0.5f, 0.5f, 3f);

            yield return new WaitForSeconds(waitTime);

            FramePicture.Play();

            SetTxt("Programmer", 0.5f, 0.5f, 3f);

            yield return new WaitForSeconds(waitTime);

            SetTxt("Graphic Design", 0.5f, 0.5f, 3f);


            yield return new WaitForSeconds(waitTime);

            SetTxt("Help To", 0.5f, 0.5f, 5f);

            yield return new WaitForSeconds(waitTime + 2f);


            SetTxt("Thanks To", 0.5f, 0.5f, 5f);

            yield return new WaitForSeconds(waitTime + 2f);

            // With two waits in a row, "Thanks To" stays up for 2 × (waitTime + 2) before
            // "Sponsor" appears; with waitTime 5 that is 14 s.
            yield return new WaitForSeconds(waitTime + 2f);

            SetTxt("Sponsor", 0.5f, 0.5f, 10f);

            yield return new WaitForSeconds(waitTime + 7f);

            logotxt.GetComponent<FadeManager>().isStart = true;

            // The menu loads waitTime + 10 s after the logo fade starts, which is 15 s with
            // waitTime 5.
            yield return new WaitForSeconds(waitTime + 10f);

            // This checks the built-in GameObject tag, not the CustomTag value that chose this
            // branch.
            if(gameObject.tag == "Fire")
            {
                GetComponent<TriggerControl>().fortriggergameobject.GetComponent<HFPS_GameManager>().ChangeScene("MainMenu");
            }

        }
        else
        {
            

            fm.isStart = true;

            yield return new WaitForSeconds(waitTime + 1.5f);

            SetTxt("DO YUN HAN", 0.5f, 0.5f, 3f);

            yield return new WaitForSeconds(waitTime);

            SetTxt("TAE HO YUN", 0.5f, 0.5f, 3f);

            yield return new WaitForSeconds(waitTime);

            SetTxt("EUN BI SEO", 0.5f, 0.5f, 3f);

            yield return new WaitForSeconds(waitTime);

            SetTxt("JUN WOO BAEK", 0.5f, 0.5f, 1.5f);

            yield return new WaitForSeconds(waitTime - 1.5f);

            SetTxt("HA NEUL OH", 0.5f, 0.5f, 1.5f);

            yield return new WaitForSeconds(waitTime - 1.5f);

            SetTxt("GA EUN NAM", 0.5f, 0.5f, 1.5f);

            yield return new WaitForSeconds(waitTime - 1.5f);

            SetTxt("TAE JUN KWON", 0.5f, 0.5f, 1.5f);

            yield return new WaitForSeconds(waitTime - 1.5f);

            // A single wait of 2 × waitTime + 9 s, 19 s with waitTime 5, comes before the image
            // fade.
            yield return new WaitForSeconds(2f * waitTime + 9f);

            img.GetComponent<FadeManager>().isStart = true;

        }
        yield return null;
    }

    void SetTxt(string txt, float fadeoutT, float fadeinT, float fadestopT)
    {

        fm.FadeOutTime = fadeoutT;
        fm.FadeInTime = fadeinT;
        fm.FadeStopTime = fadestopT;

        GetComponent<TextMeshProUGUI>().text = txt;
        fm.isStart = true;

    }

}
