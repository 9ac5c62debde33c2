/*
 * Holds the player in place while any instance exists. Each Start locks left/right movement, sets
 * ForceChangeSpeed, zeroes forward speed and increments a shared count. OnDestroy decrements the
 * count once per instance and releases movement and speed control only when it reaches zero.
 */
using UnityEngine;

public class WangSlow : MonoBehaviour
{
    public static int Cnt = 0;
    private bool destroy = false;
    void Start()
    {
        TouchScreen.CanLRMove = false;

        PlayerManager.Instance.ForceChangeSpeed = true;
        PlayerCtr.Instance.ForwardSpeed = 0;
        Cnt++;
    }

    void OnDestroy()
    {
        if (destroy)
        {
            return;
        }
        destroy = true;
        Cnt --;
        if (Cnt <= 0)
        {
            TouchScreen.CanLRMove = true;

            PlayerManager.Instance.ForceChangeSpeed = false;
        }
    }
}
