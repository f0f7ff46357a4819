/*
 * Handles main-menu and pause-menu button clicks by writing flags and menu numbers into
 * GameManager.instance, and animates the new-game intro in Update. After OnClickNewGame sets
 * isNewGame, Update fades the Text labels for two seconds and then hides them. Once EndOpenAnim
 * reports that the opening animation has finished, Update shows the paper text, fades it in and
 * starts the camera's spline movement. Save-slot buttons choose a file name on Serializer and
 * raise isLoad only when that file exists.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonScripts : MonoBehaviour
{
    [Header("PAPER TEXT")]
    public TextMeshProUGUI Text2;
    /// <summary>
    /// Alpha of the paper text; it rises by 0.005 each frame once endanim is set.
    /// </summary>
    float fadeIn;

    [Header("CAMERA MAN")]
    public GameObject cameraman;
    public GameObject foranim;

    /// <summary>
    /// Seconds since the new game started; the label fade runs while it is at most 2.
    /// </summary>
    float timer;

    [Header("DELETE TEXT")]
    public TextMeshProUGUI[] Text = new TextMeshProUGUI[5];
    /// <summary>
    /// Label alpha starts at 0.5 and drops 0.005 per frame, not per second, so it reaches 0 after
    /// 100 frames whatever the frame rate.
    /// </summary>
    float fade = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Raises the endanim flag that Update waits for before showing the paper text.
    /// </summary>
    public void EndOpenAnim()
    {
        Debug.Log("애니메이션 끝났당");
        GameManager.instance.endanim = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.instance.isNewGame == true)
        {
            // isSecond is set again every frame, so it stays true only while the labels are
            // fading; after 2 seconds the else branch clears it within the same frame.
            GameManager.instance.isSecond = true;

            timer += Time.deltaTime;

            if (timer <= 2f)
            {
                fade -= 0.005f;
                //TEXT DELETE
                for (int i = 0; i < Text.Length; i++)
                {
                    Text[i].GetComponent<TextMeshProUGUI>().color = new Color(133, 0, 0, fade);
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    Text[i].enabled = false;
                    GameManager.instance.isSecond = false;
                }
            }

            if (GameManager.instance.endanim == true)
            {
                Text2.transform.parent.gameObject.SetActive(true);
                // Turning off the Animation component stops foranim's animation while the camera
                // switches to spline movement.
                foranim.GetComponent<Animation>().enabled = false;
                // fadeIn grows without bound; alpha clamps at 1.
                fadeIn += 0.005f;
                Text2.GetComponent<TextMeshProUGUI>().color = new Color(177, 0, 0, fadeIn);
                cameraman.GetComponent<SWS.splineMove>().enabled = true;
            }
        }
    }

    public void OnClickNewGame()
    {
        GameManager.instance.isNewGame = true;
    }

    /// <summary>
    /// SetMainMenu selects a main-menu page: 1 back, 2 load, 3 options, 4 graphics, 5 gameplay, 6
    /// sound.
    /// </summary>
    public void OnClickLoadGame()
    {
        GameManager.instance.SetMainMenu = 2;
    }

    public void OnClickOption()
    {
        GameManager.instance.SetMainMenu = 3;
    }

    public void OnClickExitGame()
    {
        Debug.Log("Exit Game");
    }

    public void OnClickGraphic()
    {
        GameManager.instance.SetMainMenu = 4;
    }

    public void OnClickGamePlay()
    {
        GameManager.instance.SetMainMenu = 5;
    }

    public void OnClickSound()
    {
        GameManager.instance.SetMainMenu = 6;
    }

    public void OnClickGoback()
    {
        GameManager.instance.SetMainMenu = 1;
    }

    public void OnClickData1()
    {
        // The slot name is stored before the existence check, so it stays selected even when the
        // file is missing and isLoad is left unchanged.
        Serializer.SAVE_FILE = "Save1.json";
        if (System.IO.File.Exists(Application.persistentDataPath + "/" + Serializer.SAVE_FILE))
        {
            GameManager.instance.isLoad = true;
        }else{
            Debug.Log("no data");
        }
    }
    public void OnClickData2()
    {
        Serializer.SAVE_FILE = "Save2.json";
        if (System.IO.File.Exists(Application.persistentDataPath + "/" + Serializer.SAVE_FILE))
        {
            GameManager.instance.isLoad = true;
        }
        else
        {
            Debug.Log("no data");
        }
    }
    public void OnClickData3()
    {
        Serializer.SAVE_FILE = "Save3.json";
        if (System.IO.File.Exists(Application.persistentDataPath + "/" + Serializer.SAVE_FILE))
        {
            GameManager.instance.isLoad = true;
        }
        else
        {
            Debug.Log("no data");
        }
    }
    /// <summary>
    /// Clears every in-game menu flag, which closes the pause menu and all of its sub-pages.
    /// </summary>
    public void OnClickContinue()
    {
        GameManager.instance.isESC = false;
        GameManager.instance.isGraphic = false;
        GameManager.instance.isControl = false;
        GameManager.instance.isLanguage = false;
    }
    public void OnClickOptionInGame()
    {
        GameManager.instance.isESC = false;
        GameManager.instance.isGraphic = true;
    }

    /// <summary>
    /// The in-game sub-page buttons keep exactly one of isGraphic, isControl and isLanguage true;
    /// the gameplay button sets isControl and the sound button sets isLanguage.
    /// </summary>
    public void OnClickGraphicInGame()
    {
        GameManager.instance.isGraphic = true;
        GameManager.instance.isControl = false;
        GameManager.instance.isLanguage = false;
    }

    public void OnClickGamePlayInGame()
    {
        GameManager.instance.isGraphic = false;
        GameManager.instance.isControl = true;
        GameManager.instance.isLanguage = false;
    }

    public void OnClickSoundInGame()
    {
        GameManager.instance.isGraphic = false;
        GameManager.instance.isControl = false;
        GameManager.instance.isLanguage = true;
    }

    /// <summary>
    /// Closes every sub-page and returns to the pause menu by setting isESC.
    /// </summary>
    public void OnClickGoBackInGame()
    {
        GameManager.instance.isGraphic = false;
        GameManager.instance.isControl = false;
        GameManager.instance.isLanguage = false;
        GameManager.instance.isESC = true;
    }


    public void GoMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
    
    public void OnClickAccept()
    {
        SceneManager.LoadScene("Loading");
    }

}
