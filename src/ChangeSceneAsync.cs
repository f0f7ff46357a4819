/*
 * Shows a loading screen with one of five image-and-tip pairs chosen at random, then loads a scene
 * in the background and holds it until the player presses Space. Start goes straight to
 * ChangeScene with "GameScene"; ChangeScene fills the screen and starts the coroutine, which keeps
 * the AsyncOperation in a field, moves the progress bar every frame and allows activation only
 * after loading reaches the ready threshold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;     // 씬 매니징
using UnityEngine.UI;                  // UI
using TMPro;                           // TextMesh Pro UI

public class ChangeSceneAsync : MonoBehaviour
{
    private AsyncOperation sceneAO;
    [SerializeField] private Slider loadingProgbar;
    [SerializeField] private TextMeshProUGUI loadingText;
    [SerializeField] private TextMeshProUGUI ToolTipText;
    [SerializeField] private Image loadingImage;

    [System.Serializable]
    public class Txt
    {
        public string Loading = "LOADING...";
        public string end = "PRESS SPACE TO CONTINUE";
    }

    [System.Serializable]
    public class ToolTip
    {
        public string Tip1;
        public string Tip2;
        public string Tip3;
        public string Tip4;
        public string Tip5;
    }

    [System.Serializable]
    public class Img
    {
        public Image img1;
        public Image img2;
        public Image img3;
        public Image img4;
        public Image img5;
    }

    public Txt txt = new Txt();
    public Img img = new Img();
    public ToolTip tip = new ToolTip();

    /// <summary>
    /// Unity reports progress 0.9 while activation is held back, so reaching this value means
    /// loading is done and the scene is waiting to activate.
    /// </summary>
    private const float LOAD_READY_PERCENTAGE = 0.9f;

    void Start()
    {

        ChangeScene("GameScene");

    }

    public void ChangeScene(string sceneName)
    {
      
      // Integer Random.Range excludes the upper bound, so Rnd is 1 to 5 and exactly one branch
      // below runs.
      int Rnd = UnityEngine.Random.Range(1, 6);

      if (Rnd == 1)
      {
        loadingImage.sprite = img.img1.sprite;
        ToolTipText.text = tip.Tip1;
      }
      if (Rnd == 2)
      {
        loadingImage.sprite = img.img2.sprite;
        ToolTipText.text = tip.Tip2;

      }
      if (Rnd == 3)
      {
        loadingImage.sprite = img.img3.sprite;
        ToolTipText.text = tip.Tip3;

      }
      if (Rnd == 4)
      {
        loadingImage.sprite = img.img4.sprite;
        ToolTipText.text = tip.Tip4;

      }
      if (Rnd == 5)
      {
        loadingImage.sprite = img.img5.sprite;
        ToolTipText.text = tip.Tip5;

      }

    

      loadingText.text = txt.Loading;
   
      StartCoroutine(LoadingSceneRealProgress(sceneName));
    }

    IEnumerator LoadingSceneRealProgress(string sceneName)
    {
        sceneAO = SceneManager.LoadSceneAsync(sceneName);

        // asyncLoad의 값을 조정하여 다음씬으로 넘어가는 시점을 조절할수 있다.
        // false를 하면 로딩이 다되도 다음씬으로 넘어가지 않고, true를 하면 로딩이 완료되는 순간 바로 씬을 이동한다.
        sceneAO.allowSceneActivation = false;

        // isDone stays false while activation is held back, so this loop polls every frame until
        // Space is pressed.
        while (!sceneAO.isDone)
        {
            loadingProgbar.value = sceneAO.progress;

            if (sceneAO.progress >= LOAD_READY_PERCENTAGE)
            {
                loadingProgbar.value = 1f;
                loadingText.text = txt.end;

                // GetKeyDown is true only on the frame the key goes down, so the check must run
                // inside the per-frame loop; a press before progress reaches 0.9 does nothing.
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    sceneAO.allowSceneActivation = true;
                }
            }
            Debug.Log(sceneAO.progress);
            yield return null;
        }
    }
}
