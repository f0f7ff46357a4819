/*
 * Plays soundclip[0] when soundMgr gets 1 and soundclip[1] when it gets 2; any other value plays
 * nothing.
 */
using UnityEngine;

public class BtnSound : MonoBehaviour
{
    public AudioClip[] soundclip = new AudioClip[10];//버튼 사운드
    public AudioSource Sound;

    public void soundMgr(int i)
    {
        if (i == 1)//0 : Enter , 1 : Exit
        {
            Sound.clip = soundclip[0];
            Sound.Play();
        }
        else if(i == 2)
        {
            Sound.clip = soundclip[1];
            Sound.Play();
        }
    }
}
