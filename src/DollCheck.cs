/*
 * Logs every frame the angle from this object's facing to target, then "In" or "Out".
 */
using UnityEngine;

public class DollCheck : MonoBehaviour
{
    public Transform target;

    // Update is called once per frame
    void Update()
    {
        
        Vector3 dirToTarget =  (target.position - transform.position);
        float angle=Vector3.Angle(dirToTarget, transform.forward);
        Debug.Log(angle);
        // Angle ranges from 0 to 180; exactly 30 counts as Out.
        if (angle < 30)
        {
            Debug.Log("In");
        }
        else
        {
            Debug.Log("Out");
        }
        
            
    }
       

    
}
