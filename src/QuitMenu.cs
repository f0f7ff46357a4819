/*
 * Button handlers that load scene 0 asynchronously, quit the application, or swap which of the
 * pause and quit panels is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitMenu : MonoBehaviour
{
    public GameObject QuitPanel;
    public GameObject PausePanel;

    public void GoMenu()
    {
        SceneManager.LoadSceneAsync(0);
    }
    public void Quit()
    {
        Application.Quit();
    }
    public void ActivePause()
    {
        QuitPanel.SetActive(false);
        PausePanel.SetActive(true);
    }

    public void AcitveQuit()
    {
        PausePanel.SetActive(false);
        QuitPanel.SetActive(true);
    }
}
