/*
 * Holds public one-step actions for scripted scenes that enable, hide, move or destroy scene
 * objects, start audio, animation or a fade, and change the post-processing profile. Most reach
 * shared objects through the TriggerControl on the same GameObject, while the two fields here act
 * as source and target: MovePos copies the first one's position onto the second. DestroyCheck runs
 * its case and then gives control back to the player.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class Dramatics : MonoBehaviour
{
    public GameObject fortriggergameobject;
    public GameObject fortriggergameobject2;

    public void ThomasDelete()
    {
        GetComponent<TriggerControl>().Arrayobj[3].SetActive(false);
    }

    public void MovePos()
    {
        fortriggergameobject2.transform.position = fortriggergameobject.transform.position;
    }

    public void FadeStart()
    {
        GetComponent<TriggerControl>().fortriggergameobject.GetComponent<FadeManager>().isStart = true;
        GetComponent<TriggerControl>().fortriggergameobject.GetComponent<FadeManager>().func =FadeManager.function.Empty;
    }

    public void StartAudio(int i)
    {

        // Setting "Frame" to 1 is what lets ClearTime show the best time later.
        PlayerPrefs.SetInt("Frame", 1);
        GetComponent<TriggerControl>().Arrayobj[i].GetComponent<AudioSource>().Play();
    }

    public void MissionStart()
    {
        MissionControl mC = GetComponent<MissionControl>();
        mC.MissionScripts.MissionText("6.Damp Subterranean Prison", false, mC.TextKeyValue, 2.3f, 1.7f);

    }

    public void SetVigrante()
    {
        GetComponent<PostProcessingBehaviour>().profile = GetComponent<TriggerControl>().proFile;
    }

    /// <summary>
    /// The number picks the cleanup. Case 1 enables the controller, shows a chapter title and
    /// destroys both objects. Case 2 may show an extra object. Case 3 turns a light off and shows
    /// two objects. Case 4 hides one. Every case, including unknown numbers, ends by enabling the
    /// PlayerController on the object tagged Player.
    /// </summary>
    public void DestroyCheck(int i)
    {
        if (i == 1)
        {
            fortriggergameobject2.GetComponent<PlayerController>().enabled = true;
            MissionControl mC = GetComponent<MissionControl>();
            mC.MissionScripts.MissionText("3. Bloodstained Laboratory", false, mC.TextKeyValue, 2.3f, 1.7f);
            Destroy(fortriggergameobject);
            Destroy(this.gameObject);
        }
        else if (i == 2)
        {
            if(GetComponent<TriggerControl>().fortriggergameobject5 != null)
            {
                GetComponent<TriggerControl>().fortriggergameobject5.SetActive(true);


            }
            fortriggergameobject2.GetComponent<PlayerController>().enabled = true;

            Destroy(this.gameObject);
        }
        else if (i == 3)
        {
            // Destroy takes effect at the end of the frame, so the GetComponent calls on the next
            // lines still find the TriggerControl.
            Destroy(this.gameObject);
            GetComponent<TriggerControl>().fortriggergameobject3.GetComponent<Light>().enabled = false;
            GetComponent<TriggerControl>().fortriggergameobject4.SetActive(true);
            GetComponent<TriggerControl>().fortriggergameobject5.SetActive(true);
        }
        else if (i == 4)
        {
            
            GetComponent<TriggerControl>().fortriggergameobject2.SetActive(false);
        }

        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().enabled = true;

    }

    public void PrisonStart()
    {
        GetComponent<TriggerControl>().fortriggergameobject2.GetComponent<Animator>().SetBool("isStart", true);
    }

    public void SetAnim()
    {
        // Turning off kinematic mode and turning on gravity hands the object to physics while the
        // Animator plays the drop.
        fortriggergameobject.GetComponent<TriggerControl>().isUsed = true;
        fortriggergameobject.GetComponent<Rigidbody>().useGravity = true;
        fortriggergameobject.GetComponent<Rigidbody>().isKinematic = false;
        fortriggergameobject.GetComponent<Animator>().SetBool("isDrop", true);
    }

    public void TriggerEnableObject()
    {
        GetComponent<TriggerControl>().fortriggergameobject4.SetActive(false);
    }

    public void EnableObject()
    {
        fortriggergameobject.SetActive(true);
    }


    public void inheritDel()
    {
        fortriggergameobject.transform.parent = null;
    }

}
