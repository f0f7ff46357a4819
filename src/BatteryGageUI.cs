/*
 * Picks one of five battery sprites from GameManager.instance.FlashLightGage each frame, but only
 * while isItem contains 1; otherwise the sprite is left as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class BatteryGageUI : MonoBehaviour
{
    [System.Serializable]
    public class BatteryGage//배터리 윗부분
    {
        public Image BatteryUIPlace;
        public Sprite[] Gagesprite = new Sprite[5];
    }
    public BatteryGage batterygage = new BatteryGage();

    void Start()
    {

    }

    //배터리 아이템 있을 시, 변화
    void Update()
    {
        if (GameManager.instance.isItem.Contains(1))
        {
            // Thresholds are exclusive: a gage of 80 shows index 4, exactly 75 shows 3, 10 shows
            // 1, and 0 or below shows 0.
            if (GameManager.instance.FlashLightGage > 75f)
            {
                batterygage.BatteryUIPlace.sprite = batterygage.Gagesprite[4];
            }
            else if (GameManager.instance.FlashLightGage > 50f)
            {
                batterygage.BatteryUIPlace.sprite = batterygage.Gagesprite[3];
            }
            else if (GameManager.instance.FlashLightGage > 25f)
            {
                batterygage.BatteryUIPlace.sprite = batterygage.Gagesprite[2];
            }
            else if (GameManager.instance.FlashLightGage > 0f)
            {
                batterygage.BatteryUIPlace.sprite = batterygage.Gagesprite[1];
            }
            else
            {
                batterygage.BatteryUIPlace.sprite = batterygage.Gagesprite[0];
            }

        }
    }
}
