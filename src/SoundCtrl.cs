/*
 * Each frame, sets this object's AudioSource volume from GameManager's volume settings, picked by
 * the object's tag.
 */
using UnityEngine;

public class SoundCtrl : MonoBehaviour
{
    AudioSource Audio;
    void Start()
    {
        Audio = GetComponent<AudioSource>();
    }

    void Update()
    {
        if(this.gameObject.tag == ("EffectVol"))
        {
            // Category volume times master volume: effect 0.5 with master 0.8 gives 0.4. Objects
            // with other tags keep their volume.
            Audio.volume = GameManager.instance.EffectVolume * GameManager.instance.MasterVolume;
        }
        else if (this.gameObject.tag == ("BGM"))
        {
            Audio.volume = GameManager.instance.BGMVolume * GameManager.instance.MasterVolume;
        }
    }
}
