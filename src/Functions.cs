/*
 * Provides public entry points, called by animation events or triggers, that play sounds, set the
 * player's HP, and toggle doll, backpack and trigger objects through TriggerControl on the same
 * object. Methods taking an int use it as an index into audioClips. The random variants pick among
 * the first four clips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Functions : MonoBehaviour
{
    public PlayerController pc;

    public AudioSource audioSource;
    public AudioSource anotherAudio;
    public AudioClip[] audioClips = new AudioClip[4];

    public ParticleSystem waterFoam;
    int i;
    public float height;
    public float length;

    public void dollAnim()
    {
        StartCoroutine(dollAnm());
    }

    public void pcSet(int hp)
    {
        // On the object named "MainDoor", HP is applied only while USBCount is below 1; on any
        // other object it is applied unconditionally.
        if(gameObject.name == "MainDoor")
        {
            if (GameManager.instance.USBCount < 1)
            {
                pc.HP = hp;
            }
        }
        else
        {
            pc.HP = hp;
        }
    }

    /// <summary>
    /// Disables the Animator after three seconds, freezing the doll in its current pose.
    /// </summary>
    IEnumerator dollAnm()
    {
        yield return new WaitForSeconds(3);
        GetComponent<Animator>().enabled = false;
        yield return null;
    }

    public void BagPackStart()
    {
        // The backpack's outline and collider are enabled only when the Animator's "dollState"
        // integer equals 3.
        if(GetComponent<Animator>().GetInteger("dollState") == 3)
        {
            GameObject backpack = GetComponent<TriggerControl>().fortriggergameobject2;
            backpack.GetComponent<Outline>().enabled = true;
            backpack.GetComponent<BoxCollider>().enabled = true;
        }
    }

    public void dollStart()
    {
        Debug.Log("test");
        GetComponent<TriggerControl>().fortriggergameobject.GetComponent<FollowPlayer>().DollStart = true;
    }

    void Start()
    {
        // Overwrites any audioSource assigned in the Inspector with this object's own AudioSource,
        // which RequireComponent guarantees.
        audioSource = GetComponent<AudioSource>();
    }

    public void anotheraudiplay()
    {
        anotherAudio.Play();
    }

    public void anotherAudioIntPlay()
    {
        anotherAudio.clip = audioClips[0];
        anotherAudio.Play();
    }

    public void ObjectActive()
    {
        // Hides the trigger object only on FloorState 1.
        if (GameManager.instance.FloorState == 1)
        {
            GetComponent<TriggerControl>().fortriggergameobject.SetActive(false);
        }
    }

    public void myAudioPlays(int i)
    {
        audioSource.clip = audioClips[i];
        audioSource.Play();
    }
    public void myAudioPlay()
    {
        audioSource.clip = audioClips[0];
        audioSource.Play();
    }
    public void AudioPlays(int i)
    {
        // PlayClipAtPoint plays on a temporary source at this position, independent of audioSource
        // and its settings.
        AudioSource.PlayClipAtPoint(audioClips[i], transform.position);
    }
    public void AudioPlay()
    {
        AudioSource.PlayClipAtPoint(audioClips[0], transform.position);
    }
    public void AudioSourcePlay()
    {
        audioSource.Play();
    }
    public void AudioArrayPlay()
    {
        // The integer Random.Range excludes its upper bound, so i is 0 to 3 and audioClips needs
        // at least four entries.
        i = Random.Range(0, 4);
        audioSource.clip = audioClips[i];
        audioSource.Play();
    }
    public void AnotherAudioArrayPlay()
    {
        i = Random.Range(0, 4);
        anotherAudio.clip = audioClips[i];
        anotherAudio.Play();
    }

    /// <summary>
    /// Moves waterFoam to this object's position offset by height on world Y and length on world Z,
    /// then plays the particles and a random clip.
    /// </summary>
    public void AudioArrayPlays()
    {
        i = Random.Range(0, 4);

        audioSource.clip = audioClips[i];
        waterFoam.transform.position = transform.position;
        waterFoam.transform.position += new Vector3(0, height, length);
        waterFoam.Play();
        audioSource.Play();
    }
}
