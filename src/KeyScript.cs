using BNG;
using UnityEngine;

public class KeyScript : MonoBehaviour
{
    public GameObject Door;
    public string PlayerTag = "Player";
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        // Matches on the tag string, which must equal PlayerTag exactly.
        if (other.transform.gameObject.tag == PlayerTag)
        {
            GetKey();
        }
        
    }
    private void GetKey()
    {
        // Door needs a DoorScript, otherwise this throws. The key is destroyed, so it unlocks only
        // once.
        DoorScript currentDoor = Door.GetComponent<DoorScript>();
        currentDoor.keySystem.isUnlock = true;
        Destroy(gameObject);
    }
}
