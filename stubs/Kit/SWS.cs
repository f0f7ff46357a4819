// Replacement for the waypoint mover asset's splineMove: while enabled it moves its transform along
// its waypoints at speed. Not the asset itself.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform[] waypoints = new Transform[0];
        public float speed = 1;
        int next;

        void Update()
        {
            if (next >= waypoints.Length) return;
            transform.position = Vector3.MoveTowards(transform.position, waypoints[next].position, speed * Time.deltaTime);
            if (transform.position == waypoints[next].position) next++;
        }
    }
}
