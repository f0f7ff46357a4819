/*
 * Turns this object to face obj while the linked FollowPlayer's DollStart is set, and always when
 * its type is Only.
 */
using UnityEngine;

public class DoolLookAt : MonoBehaviour
{
    public enum DollType
    {
        Eye,
        Head,
        Only,
    }
    public DollType dt;
    public FollowPlayer fp;
    public Transform obj;
    
    // Update is called once per frame
    void Update()
    {
        if (fp.DollStart)
        {
            this.transform.LookAt(obj);
            
        }
        if(dt == DollType.Only)
        {
            this.transform.LookAt(obj);
            
        }
    }
}
