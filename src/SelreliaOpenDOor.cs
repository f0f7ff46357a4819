using UnityEngine;

/// <summary>
/// Lets Selrelia open closed doors he touches, but only while SelreliaIsInRoom is set.
/// </summary>
public class SelreliaOpenDOor : MonoBehaviour {

    public SelreliaAI alexai;

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("DynamicObject") && alexai.SelreliaIsInRoom)
        {
            if(other.gameObject.GetComponent<DynamicObject>())
            {
                GameObject TriggeredObject = other.gameObject;

                // Only closed objects are used, since UseObject would otherwise close an open
                // door.
                if (!TriggeredObject.GetComponent<DynamicObject>().isOpen)
                {
                    TriggeredObject.GetComponent<DynamicObject>().UseObject();
                }
            }
        }
    }
}
