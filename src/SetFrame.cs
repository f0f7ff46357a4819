/*
 * Rotates this object to a fixed angle when the stored "Frame" preference is 1, and keeps the
 * cursor unlocked and visible every frame.
 */
using UnityEngine;

public class SetFrame : MonoBehaviour
{
    int frame;

    void Start()
    {
        // PlayerPrefs.GetInt returns 0 when the key is missing, so the default rotation stays.
        frame = PlayerPrefs.GetInt("Frame");
        
        if(frame == 1)
        {
            this.transform.rotation = Quaternion.Euler(-136f, -90f, 180f);
        }
    }

    void Update()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
}
