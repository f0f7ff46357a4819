/*
 * Keeps a crow idle until the player comes within DetectDistance, then plays its flap animation
 * and turns it each frame toward a randomly chosen target. Once it faces within 40 degrees of that
 * target it keeps flying forward and speeds up, and every SetTargetTime seconds it calls
 * AudioArrayPlay on Functions and picks a new random target.
 */
using UnityEngine;

public class CrowControl : MonoBehaviour
{
    public Transform Player;
    public float DetectDistance;
    public Transform[] Targets;
    public float Acceleration;
    Transform Target;

    Animation anim;

    [HideInInspector]
    public bool isDetected=false;
    bool isFlying;

    float angle;
    float turnSpeed;
    float moveSpeed;
    float timer;
    int isSound;

    public float SetTargetTime;

    int Count;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animation>();
        turnSpeed = Random.Range(3.5f, 4.5f);
        moveSpeed = Random.Range(3.5f,4.5f);
        // Integer Random.Range excludes its upper bound, giving indices 0 to 3, so Targets needs
        // at least four entries.
        int RandomNum = Random.Range(0, 4);
        // Only the value 2 plays the sound on detection, a one-in-five chance.
        isSound = Random.Range(0, 5);
        SetTargetTime = Random.Range(0.5f, 1f);
        Target = Targets[RandomNum];
    }

    // Update is called once per frame
    void Update()
    {
        //距離観察
        if (Vector3.Distance(transform.position, Player.position) < DetectDistance&& !isDetected) {
            isDetected = true;
            anim.Play("CrowFlap");
            if(isSound==2)
                GetComponent<AudioSource>().Play();
        }

        if (isDetected) {
            Vector3 targetDir = Target.position- transform.position;

            angle = Vector3.Angle(targetDir, transform.forward);
            Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, Time.deltaTime * turnSpeed, 0f);

            transform.rotation = Quaternion.LookRotation(newDir);

            // isFlying latches, so turning past 40 degrees later never stops the flight.
            if (angle < 40&&!isFlying) {
                transform.Translate(Vector3.forward* Time.deltaTime * moveSpeed);
                moveSpeed += Acceleration;
                isFlying = true;
            }
            
            if (isFlying)
            {
                GetComponent<AudioSource>().volume = 0.1f;
                transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
                // Speed keeps rising while Count is 0 to 10, then stays fixed.
                if(Count<=10)
                    moveSpeed += Acceleration;
                timer += Time.deltaTime;
                if (timer >= SetTargetTime) {
                    GetComponent<Functions>().AudioArrayPlay();

                    int RandomNum = Random.Range(0, 4);
                    Target = Targets[RandomNum];
                    timer = 0;
                    Count ++;
                }
            }
        }
    }
}
