/*
 * Enables this object's PropertyMove when a player-layer or zombie-layer collider enters its
 * trigger; Start fetches that component once and warns if it is absent.
 */
using UnityEngine;

public class BarrelMoveTrigger : MonoBehaviour
{
    private PropertyMove _propertyMove;
    void Start()
    {
        _propertyMove = gameObject.GetComponent<PropertyMove>();
     
        if (!_propertyMove)
        {
            Debug.LogWarning("滚轮上PropertyMove为空！");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer)
        {
            _propertyMove.enabled = true;
        }
    }
}
