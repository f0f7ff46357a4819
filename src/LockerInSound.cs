/*
 * While isStart is true, replays the Functions audio array whenever its other audio source stops
 * playing.
 */
using UnityEngine;
using BNG;
public class LockerInSound : MonoBehaviour
{
    public bool isStart;
    private void Update()
    {
        if (isStart)
        {
            if (!GetComponent<Functions>().anotherAudio.isPlaying)
            {
                GetComponent<Functions>().AnotherAudioArrayPlay();
            }
        }
    }
}
