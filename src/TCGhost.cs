/*
 * Starts three audio sources and sets the player's HP to 60 when it spawns. The object destroys
 * itself when the player enters its trigger.
 */
using UnityEngine;

public class TCGhost : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioSource audioSource2;
    public AudioSource audioSource3;
    public Transform Player;
    public float speed;

    void Start()
    {
        audioSource.Play();
        audioSource2.Play();
        audioSource3.Play();
        Player.GetComponent<PlayerController>().HP = 60;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Del();
        }
    }

    /// <summary>
    /// Public, so other code can also remove this object, the same way the player trigger does.
    /// </summary>
    public void Del()
    {
        Destroy(gameObject);
    }
}
