/*
 * Empty component with no behaviour in Start or Update.
 */
using UnityEngine;

public class RoleInfoModify : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
