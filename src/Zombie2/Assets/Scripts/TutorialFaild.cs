/*
 * Sets HasColled the first time a player-layer or Kulou-layer collider enters the trigger, and
 * clears it again each time the object is enabled.
 */
using UnityEngine;

public class TutorialFaild : MonoBehaviour
{
    bool HasColled = false;
    void OnEnable()
    {
        HasColled = false;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer
            || other.gameObject.layer == GameLayer.KulouLayer
            )
        {
            if (!HasColled)
            {
                HasColled = true;
            }
        }
    }

}
