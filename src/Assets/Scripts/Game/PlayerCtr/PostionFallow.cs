/*
 * Moves this object each late frame to distance behind target along the target's forward. While
 * both the static EnableSmoothFalow and the instance flag set by the two public methods are true,
 * the sideways part of that move closes gradually; otherwise the object snaps straight to the
 * spot.
 */
using UnityEngine;

public class PostionFallow : MonoBehaviour
{
    public static bool EnableSmoothFalow = true;
    [System.NonSerialized]
    public Transform target;
    public float distance;
    public float HorizoinDamping = 10;
    bool deltaPosition = true;

    public void EnableDelatePosition()
    {
        deltaPosition = true;
    }

    public void DisableDeltaPosition()
    {
        deltaPosition = false;
    }

    //keep distance behind the target; the sideways gap closes at HorizoinDamping when smoothing
    void LateUpdate()
    {
        if (target == null)
            return;
        Vector3 goal = target.position - target.forward * distance;
        if (EnableSmoothFalow && deltaPosition)
        {
            Vector3 side = target.right;
            float gap = Vector3.Dot(goal - transform.position, side);
            // Leaves the fraction HorizoinDamping*deltaTime of the sideways gap closed per frame:
            // damping 10 at 0.02 s closes 0.2 of it, and a product of 1 or more snaps.
            goal -= side * gap * (1 - Mathf.Clamp01(HorizoinDamping * Time.deltaTime));
        }
        transform.position = goal;
    }
}
