/*
 * Runs a new-game intro and handles menu buttons. While isNewGame is set, Update enables the
 * camera object's spline mover. It fades five texts out over two seconds, then hides them and sets
 * isSecond. It fades Text2 in between 7 and 9 seconds, and at 10 seconds it clears both flags. The
 * button handlers write a menu number to SetMainMenu, toggle the in-game option flags, or load a
 * scene by name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PaperAnim : MonoBehaviour
{
    [Header("DELETE TEXT")]
    public Text[] Text = new Text[5];
    [Header("CAMERA MAN")]
    public GameObject cameraman;
    [Header("PAPER TEXT")]
    public Text Text2;

    /// <summary>
    /// Alpha of the five texts, lowered each frame during the first two seconds.
    /// </summary>
    float fade = 0.5f;
    float fadeIn;
    /// <summary>
    /// Seconds since isNewGame was first seen; no method shown resets it.
    /// </summary>
    float timer;

    private void Start()
    {
    }
	private void Update()
    {
        if(GameManager.instance.isNewGame)
        {
            cameraman.GetComponent<SWS.splineMove>().enabled = true;

            timer +=  Time.deltaTime;
            if(timer <= 2)
            {
                // Steps are per frame, not per second: at 60 fps the 0.5 alpha reaches zero after
                // 100 of the 120 frames.
                fade -= 0.005f;                
                for(int i =0; i < 5; i++)
                {
                    Text[i].GetComponent<Text>().color = new Color(133, 0, 0, fade);
                }
            }
            else
            {
                // Set on every frame past two seconds, until the ten-second step clears it.
                GameManager.instance.isSecond = true;
                for(int i =0; i<5; i++)
                {
                    Text[i].enabled = false;
                }
            }
            if(timer >= 7f && timer <= 9f)    
            {
                // Starts at zero and also rises per frame: at 60 fps the two-second window adds
                // about 0.6.
                fadeIn += 0.005f;
                Text2.GetComponent<Text>().color = new Color(177, 0, 0, fadeIn);
            }
            if(timer >= 10f)
            {
                // Clearing isNewGame stops the whole sequence from running in Update.
                GameManager.instance.isNewGame = false;
                GameManager.instance.isSecond = false;
            }
            
                     
        }
	}

    public void OnClickNewGame()
    {
        GameManager.instance.isNewGame = true;
    }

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
        // Only logs; nothing here quits the application.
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
        
    }

    /// <summary>
    /// Resuming clears the pause flag and all three option-page flags.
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
    /// These three handlers each enable one option page and clear the other two.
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
    /// Closes every option page and reopens the pause menu through isESC.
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
