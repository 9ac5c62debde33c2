using UnityEngine;

//the player's vertical motion: holds the runner on the ground (FixedY) and plays out a jump under gravity
public class ThirdPersonController : MonoBehaviour
{
    const float JumpSpeed = 20;
    public float gravity = 50;
    public bool FixedY = true;
    float verticalSpeed;
    bool jumping;

    public void DidJump()
    {
        if (jumping)
            return;
        jumping = true;
        verticalSpeed = JumpSpeed;
    }

    void Update()
    {
        if (!FixedY)
            return;
        Vector3 p = transform.localPosition;
        if (jumping)
        {
            verticalSpeed -= gravity * Time.deltaTime;
            p.y += verticalSpeed * Time.deltaTime;
        }
        if (!jumping || p.y <= 0)
        {
            p.y = 0;
            jumping = false;
        }
        transform.localPosition = p;
    }
}
