/*
 * When a collider tagged Player enters this trigger, the component shows a chapter mission title
 * through MissionManager.MissionText. It picks the title by TextKeyValue and passes the key along
 * with GameManager's fade timings.
 */
using UnityEngine;

public class MissionControl : MonoBehaviour
{
    public MissionManager MissionScripts;

    /// <summary>
    /// MinhoAI.isMissionChk also reads this key and passes it to MissionText with its own fade
    /// times.
    /// </summary>
    public string TextKeyValue;

    public int TypeNum;

    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {   //quest 1 start
            // Keys other than these four do nothing. Only HT402 passes true as the second
            // argument, picks the title by the saved language, and sets chapterName to 5.
            if(TextKeyValue == "HT002") {
                MissionScripts.MissionText("1.INVITATION", false, TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
            }
            else if (TextKeyValue == "HT401") {
                MissionScripts.MissionText("5.Breeding Ground", false, TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
            }
            else if (TextKeyValue == "HT402") {
                // Any other Language value takes the Korean title, including an unset preference,
                // for which GetString returns an empty string.
                if (PlayerPrefs.GetString("Language") == "ENGLISH") {
                    MissionScripts.MissionText("5.Breeding Ground", true, TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
                }
                else {
                    MissionScripts.MissionText("5.사육장", true, TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
                }
                GameManager.instance.chapterName = 5;
            }
            else if (TextKeyValue == "HT405") {
                MissionScripts.MissionText("5.Breeding Ground", false, TextKeyValue, GameManager.instance.MissionFadeWaitTime, GameManager.instance.MissionFadeTime);
            }
        }

    }
}
