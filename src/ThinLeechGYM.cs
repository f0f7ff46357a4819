/*
 * Lets other code give an object tagged "ThinLeech" a random animation state and playback speed.
 */
using UnityEngine;

public class ThinLeechGYM : MonoBehaviour
{
    Animator ThinGYM;
    void Start()
    {
        ThinGYM = GetComponent<Animator>();
    }

    void Update()
    {
        
    }

    public void SetThinState()
    {
        if(this.gameObject.tag == "ThinLeech")
        {
            // The int overload of Random.Range excludes its upper bound, so ThinState is 0 or 1.
            // Speed is a float from 0.5 to 1.5.
            ThinGYM.SetInteger("ThinState", Random.Range(0, 2));
            ThinGYM.speed = Random.Range(0.5f, 1.5f);
        }
    }
}
