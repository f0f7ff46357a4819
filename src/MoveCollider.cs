using UnityEngine;

/// <summary>
/// Copies the position and rotation of bPlayerPos every frame, so bPlayerPos must be assigned or
/// Update throws.
/// </summary>
public class MoveCollider : MonoBehaviour
{
    public Transform bPlayerPos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = bPlayerPos.position;
        transform.rotation = bPlayerPos.rotation;
    }
}
