/*
 * Moves a blinking map pointer to the map position paired with the zone collider this object
 * enters, and hides it when a collider tagged OutCollider is entered. The two arrays pair by
 * index, so entering inColls[i] puts the pointer at pos[i]; the pointer starts hidden until a
 * match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniMap : MonoBehaviour
{
    [Header("MapPointer")]
    public GameObject pointer;

    [Header("MapPosition")]
    public Transform[] pos = new Transform[8];

    [Header("Colliders")]
    public Collider[] inColls = new Collider[8];

    void Start()
    {
        pointer.SetActive(false);
        StartCoroutine(fade());
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        // Only the first match in index order counts; a collider matching none leaves the pointer
        // as it was.
        if(col.Equals(inColls[0]))
        {
            Debug.Log("in SR");
            pointer.SetActive(true);
            pointer.transform.position = pos[0].position;
        }
        else if(col.Equals(inColls[1]))
        {
            pointer.SetActive(true);
            pointer.transform.position = pos[1].position;
        }
        else if (col.Equals(inColls[2]))
        {
            pointer.SetActive(true);
            pointer.transform.position = pos[2].position;
        }
        else if (col.Equals(inColls[3]))
        {
            pointer.SetActive(true);
            pointer.transform.position = pos[3].position;
        }
        else if (col.Equals(inColls[4]))
        {
            pointer.transform.position = pos[4].position;
            pointer.SetActive(true);
        }
        else if (col.Equals(inColls[5]))
        {
            pointer.SetActive(true);
            pointer.transform.position = pos[5].position;
        }
        else if (col.Equals(inColls[6]))
        {
            pointer.SetActive(true);
            pointer.transform.position = pos[6].position;
        }
        else if (col.Equals(inColls[7]))
        {
            pointer.SetActive(true);
            pointer.transform.position = pos[7].position;
        }

        // This check sits outside the chain, so a zone collider that is also tagged OutCollider
        // ends with the pointer hidden.
        if (col.CompareTag("OutCollider"))
        {
            Debug.Log("Out");
            pointer.SetActive(false);
        }
    }

    IEnumerator fade()
    {
        pointer.GetComponent<MeshRenderer>().enabled = false;
        yield return new WaitForSeconds(0.5f);
        pointer.GetComponent<MeshRenderer>().enabled = true;
        yield return new WaitForSeconds(0.5f);
        // Starting a fresh coroutine each cycle gives a one-second blink, half a second hidden and
        // half visible, for as long as this component runs.
        StartCoroutine(fade());
    }

}
