/*
 * Calls PropMgr's One method each time this object is enabled.
 */
using UnityEngine;

public class PropInit : MonoBehaviour
{
    private void OnEnable()
    {
        PropMgr.Instance.One();
    }
}
