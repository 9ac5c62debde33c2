/*
 * Holds only a public CollisionPartical GameObject reference that Unity can serialize.
 */
using UnityEngine;


public class PlayerDamageMgr : MonoBehaviour 
{
	public GameObject CollisionPartical;
}
