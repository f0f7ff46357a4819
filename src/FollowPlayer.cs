/*
 * Once DollStart is true, drives the Player's NavMeshAgent toward the camera's position, letting
 * it move only while the Player is behind the camera, and switches off the Player's Animator after
 * five seconds.
 */
using UnityEngine;
using UnityEngine.AI;

public class FollowPlayer : MonoBehaviour
{
    public Transform Player;
    public Transform cAmer;
    public float DetectDistance;
    public bool DollStart;
    public float FollowSpeed;
    private NavMeshAgent nma;
    

    private Vector3 direction;
    private float angle;
    private float timer;
    // Start is called before the first frame update
    void Start()
    {

        nma = Player.GetComponent<NavMeshAgent>();

        direction = Player.position - cAmer.transform.position;
        angle = Vector3.Angle(direction, transform.forward);

    }

    // Update is called once per frame
    void Update()
    {
        if (DollStart==true)
        {
            timer += Time.deltaTime;
            if(timer >= 5)
            {
                Player.GetComponent<Animator>().enabled=false;
            }
            nma.enabled = true;
            direction = Player.position - cAmer.transform.position;
            angle = Vector3.Angle(direction, cAmer.transform.forward);
            // direction runs from the camera to the Player, so above 90 degrees the Player is
            // outside the camera's forward half; otherwise speed 0 halts it.
            if (angle > 90.0f)
            {
                nma.speed = FollowSpeed;
                nma.destination = cAmer.transform.position;
                
            }
            else
            {
                nma.speed = 0;
                
            }
        }
         
    }


}
