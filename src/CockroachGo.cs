using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CockroachGo : MonoBehaviour
{
    public float sPeed;
    
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine( delObject());
    }

    IEnumerator delObject()
    {
        yield return new WaitForSeconds(10f);
        // Deactivating the object also stops this coroutine and Update, so movement ends after ten
        // seconds.
        gameObject.SetActive(false);
        yield return null;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * sPeed );
    }
}
