using UnityEngine;

/// <summary>
/// Plays the attached Animation on every frame while isSecond holds, which restarts it each frame.
/// </summary>
public class InvitationAnim : MonoBehaviour
{
    private  Animation Anim;
    // Start is called before the first frame update
    void Start()
    {
        Anim = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        if(GameManager.instance.isSecond)
        {
            Anim.Play();
        }
        
    }
}
