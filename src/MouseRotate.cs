/*
 * Turns its object from mouse movement while GameManager's isPlayCtrl flag is set, choosing the
 * axis by the object's name. BoxMan only yaws, FlashLightLight pitches within a wider range at a
 * fixed 90-degree yaw, and any other object only pitches. Each instance keeps its own accumulated
 * angles.
 */
using UnityEngine;

public class MouseRotate : MonoBehaviour
{
    /// <summary>
    /// Accumulated angles in degrees; they persist across frames and are rebuilt into a fresh local
    /// rotation each Update.
    /// </summary>
    float rotationY = 0.0f;
    float rotationX = 0.0f;

    float minX = -360f;
    float maxX = 360f;
    float minY = -45f;
    float maxY = 45f;

    /// <summary>
    /// Pitch limits used only by the FlashLightLight branch in place of minY and maxY.
    /// </summary>
    float lightminY = -120f;
    float lightmaxY = 120f;

    float sensX = 100.0f;
    float sensY = 100.0f;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(GameManager.instance.isPlayCtrl)
        {
            if(this.gameObject.name == "BoxMan")
            {
                rotationX += Input.GetAxis("Mouse X") * sensX * Time.deltaTime;
                rotationY += Input.GetAxis("Mouse Y") * sensY * Time.deltaTime;
                rotationY = Mathf.Clamp (rotationY, minY, maxY);
                Vector3 vecMouseController = new Vector3(0, rotationX, 0);
                transform.localRotation = Quaternion.Euler(vecMouseController);
            }
            else if(this.gameObject.name == "FlashLightLight")
            {
                rotationX += Input.GetAxis("Mouse X") * sensX * Time.deltaTime;
                rotationY += Input.GetAxis("Mouse Y") * sensY * Time.deltaTime;
                rotationY = Mathf.Clamp (rotationY, lightminY, lightmaxY);
                Vector3 vecMouseController = new Vector3(-rotationY, 90, 0);
                transform.localRotation = Quaternion.Euler(vecMouseController);	
            }
            else
            {
                // Axis value times sensitivity times frame time: an axis of 0.5 at 60 fps adds
                // about 0.5 × 100 × 0.0167 ≈ 0.83 degrees.
                rotationX += Input.GetAxis("Mouse X") * sensX * Time.deltaTime;
                rotationY += Input.GetAxis("Mouse Y") * sensY * Time.deltaTime;
                rotationY = Mathf.Clamp (rotationY, minY, maxY);
                // Pitch is negated so that moving the mouse up tilts the view up, since a positive
                // X rotation in Unity tips the forward axis down.
                Vector3 vecMouseController = new Vector3(-rotationY, 0, 0);
                transform.localRotation = Quaternion.Euler(vecMouseController);	
            }
        }
    }
}
