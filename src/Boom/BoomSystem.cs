/*
 * Once, at Start, applies an explosion force from this object's position to each tempObj
 * rigidbody, fading over ForceDistance, then plays the attached AudioSource.
 */
using UnityEngine;

namespace Boom
{
    public class BoomSystem : MonoBehaviour
    {
        public float BoomForce;
        public float ForceDistance;
        public GameObject[] tempObj = new GameObject[2];
        // Start is called before the first frame update
        void Start()
        {
            foreach (GameObject obj in tempObj){
                obj.GetComponent<Rigidbody>().AddExplosionForce(BoomForce, transform.position, ForceDistance);
            }
            GetComponent<AudioSource>().Play();
        }
    }
}
