using UnityEngine;

//keeps the main camera distance behind and height above the player, looking at it
public class ThirdPersonCamera : MonoBehaviour
{
    public float distance = 10;
    public float height = 10;

    void LateUpdate()
    {
        Transform cam = Camera.main.transform;
        cam.position = transform.position - transform.forward * distance + Vector3.up * height;
        cam.LookAt(transform.position);
    }
}
