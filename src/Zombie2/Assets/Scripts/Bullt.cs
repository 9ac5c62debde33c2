/*
 * Moves a projectile along its forward axis at 120 units per second once StartAmin is called, and
 * destroys it three seconds after that call.
 */
using UnityEngine;

public class Bullt : MonoBehaviour 
{
    bool CanMove = false;
    public void StartAmin()
    {
        CanMove = false;
        Vector3 s = PlayerManager.Instance.transform.forward;
        CanMove = true;
        Destroy(gameObject, 3);
    }
    void Update()
    {
        if (CanMove)
        {
            transform.Translate(transform.forward * Time.deltaTime * 120, Space.World);
        }
    }
}
