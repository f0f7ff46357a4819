/*
 * Moves a CharacterController each frame from the horizontal and vertical input axes, turned into
 * the object's local facing and scaled by speed; holding Jump sets the upward speed to jumpSpeed.
 */
using UnityEngine;

public class InWaterPlayerController : MonoBehaviour
{
    private Vector3 MoveDir;
    public float speed;
    public float jumpSpeed;
    public float gravity;
    private CharacterController controller;

    void Start()
    {
        MoveDir = Vector3.zero;
        controller = this.GetComponent<CharacterController>();
    }
    void Update()
    {
        MoveDir = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        MoveDir = transform.TransformDirection(MoveDir);
        MoveDir *= speed;
        if (Input.GetButton("Jump"))
        {
            MoveDir.y = jumpSpeed;
        }
        // The vertical speed is rebuilt every frame, so gravity only subtracts gravity times
        // deltaTime from that frame's value instead of building up over frames.
        MoveDir.y -= gravity * Time.deltaTime;
        controller.Move(MoveDir * Time.deltaTime);
    }
}
