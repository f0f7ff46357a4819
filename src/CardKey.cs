using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class CardKey : MonoBehaviour
{
  
	string numberInsert = string.Empty;

	bool enableInsert = true;

  [Header("Materials")]

	public MeshRenderer LedRed; // Set to 'Renderer' for a light and 'MeshRender' to a other mesh

	public Material LedRedOn; // Set to 'red'

	public MeshRenderer LedGreen; // Set to 'Renderer' for a light and 'MeshRender' to a other mesh

	public Material LedGreenOn; // Set to 'green'

	public Material LedOff; // Set to 'black'

  [Header("Setup")]
	
  public int CardKeyID; // Unique ID for the security code

	public TextMesh AccessCodeText; // Text Mesh component
	
	MeshRenderer textRenderer;

  [Header("Sounds")]

	public AudioClip enterCode; // Button enter code AudioClip

	public AudioClip accessGranted; // Access grant AudioClip

	public AudioClip accessDenied; // Access denied AudioClip

  [Space(15)]

  public UnityEvent OnAccessGranted;

  [Space(7)]

  public UnityEvent OnAccessDenied;

    bool confirmCode; // Private bool to check if entered code is correct

    IEnumerator unlockRoutine;

  [Header("Bool Settings")]

    public bool isCoroutine;

    public Inventory inventory;

    [HideInInspector]
	public bool m_accessGranted;

	void Start ()                                
	{

    textRenderer = AccessCodeText.gameObject.GetComponent<MeshRenderer>();

  }

    public void CardKeyInPut()
    {
     
          
            if (!isCoroutine)
            {
                // The running message is stopped, so a new press starts its two seconds afresh.
                if (unlockRoutine != null)
                    StopCoroutine(unlockRoutine);

                unlockRoutine = WaitDoorUnlock();
                StartCoroutine(unlockRoutine);

            }


        
    }

    public IEnumerator WaitDoorUnlock()
    {

    
        // Only the card's ID is checked against the inventory; the numberInsert and enableInsert
        // fields play no part in unlocking.
        if (inventory.CheckItemIDInventory(CardKeyID))
            {

             // Once set, later calls to CardKeyInPut do nothing, so the door can be granted only
             // once.
             isCoroutine = true;
            LedRed.material = LedOff;

            LedGreen.material = LedGreenOn;

            AudioSource.PlayClipAtPoint(accessGranted, Camera.main.transform.position);

             textRenderer.material.SetColor("_Color", Color.green);

            AccessCodeText.text = "UnLock";

            // Listeners run before the two-second wait, so the door reacts at the same moment as
            // the green LED.
            OnAccessGranted.Invoke();

            yield return new WaitForSeconds(2);

            AccessCodeText.text = " ";

        }
            else
            {
            LedGreen.material = LedOff;

            LedRed.material = LedRedOn;

            AudioSource.PlayClipAtPoint(accessDenied, Camera.main.transform.position);

             // Setting the colour through .material gives this renderer its own material copy, so
             // other text using the same material keeps its colour.
             textRenderer.material.SetColor("_Color", Color.red);

            AccessCodeText.text = "Need Card Key";

            yield return new WaitForSeconds(2);

            AccessCodeText.text = " ";

        }


    }

}
