using UnityEngine;

public class AttackLeeches : MonoBehaviour
{
    public float MoveSpeed;

    // Update is called once per frame
    void Update()
    {
        transform.Translate(new Vector3(0,0,1) * MoveSpeed * Time.deltaTime);
    }
}
