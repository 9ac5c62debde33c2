/*
 * Removes its object DelayTime seconds after Start runs.
 */
using UnityEngine;

public class DestorySelf : MonoBehaviour
{
    public float DelayTime;

    void Start()
    {
        Destroy(gameObject, DelayTime);
    }
}
