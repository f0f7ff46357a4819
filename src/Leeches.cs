using UnityEngine;

/// <summary>
/// Once gravity is on, the leech dies after a random 10 to 30 s. Five seconds later its animation
/// freezes.
/// </summary>
public class Leeches : MonoBehaviour
{
    float DieTime;
    float t;
    // Start is called before the first frame update
    void Start()
    {
        DieTime = Random.Range(10f, 30f);
    }

    // Update is called once per frame
    void Update()
    {
        if(GetComponent<Rigidbody>().useGravity)
        {
            t += Time.deltaTime;
            if(t >= DieTime + 5f)
            {
                GetComponent<Animator>().speed = 0;
            }
            else if(t >= DieTime)
            {
                
                GetComponent<Animator>().SetBool("isDie", true);                
                GetComponent<Animator>().speed = 0.5f;
            }
        }
    }

    public void SetThinState()
    {
    }
}
