/*
 * Shows the saved best clear time, but only when the "Frame" preference is 1, which
 * Dramatics.StartAudio sets; otherwise the text is a single space.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ClearTime : MonoBehaviour
{
    TextMeshProUGUI tmpu;
    int frame;    
    // Start is called before the first frame update
    void Start()
    {
        tmpu = GetComponent<TextMeshProUGUI>();

        // GetInt returns 0 for a key that was never saved, so without a save the blank-text branch
        // runs.
        frame = PlayerPrefs.GetInt("Frame");
      
        if (frame == 1)
        {
            int Hour;
            int Minute;
            float Seconds;

            Hour = PlayerPrefs.GetInt("BestHour");
            Minute = PlayerPrefs.GetInt("BestMinute");
            Seconds = PlayerPrefs.GetFloat("BestSeconds");

            // Hours and minutes under 10 get a literal leading zero, and seconds use the "00"
            // format, which rounds the float: 1 h, 5 min, 7.4 s gives "CLEAR 01'05''07'", and 12
            // h, 30 min, 5 s gives "CLEAR 12'30''05".
            if (Hour < 10)
            {
                if (Minute < 10)
                {
                    if (Seconds < 10)
                    tmpu.text = "CLEAR 0" + Hour + "'0" + Minute + "''" + Seconds.ToString("00") + "'";
                else
                    tmpu.text = "CLEAR 0" + Hour + "'0" + Minute + "''" + Seconds.ToString("00") + "'";

            }
                else
                {
                    if (Seconds < 10)
                    tmpu.text = "CLEAR 0" + Hour + "'" + Minute + "''" + Seconds.ToString("00");
                else
                    tmpu.text = "CLEAR 0" + Hour + "'" + Minute + "''" + Seconds.ToString("00");
            }
        }
            else
            {
                if (Minute < 10)
                {
                    if (Seconds < 10)
                    tmpu.text = "CLEAR " + Hour + "'0" + Minute + "''" + Seconds.ToString("00");
                else
                    tmpu.text = "CLEAR " + Hour + "'0" + Minute + "''" + Seconds.ToString("00");
            }
                else
                {
                    if (Seconds < 10)
                    tmpu.text = "CLEAR " + Hour + "'" + Minute + "''" + Seconds.ToString("00");
                else
                    tmpu.text = "CLEAR " + Hour + "'" + Minute + "''" + Seconds.ToString("00");
            }
        }

      }
        else
        tmpu.text = " ";

    }

}
