/*
 * Increments PlayerDataMgr.SingleObsCnt whenever a collider carrying an Obs component enters this
 * trigger.
 */
using UnityEngine;

public class ObsCntTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        Obs obs = other.gameObject.GetComponent<Obs>();
        if (obs)
        {
            PlayerDataMgr.SingleObsCnt++;
        }
    }
}
