using UnityEngine;

public class AnimationTest : MonoBehaviour
{
    public bool AnimStart = false;

    // Update is called once per frame
    void Update()
    {
        if (AnimStart)
        {
            GetComponent<Animation>().Play();
            // Clearing the flag plays the animation once per switch-on, not every frame.
            AnimStart = false;
        }
    }
}
