/*
 * Registers itself as Instance in Awake; its enable hook and SetGameObjectState have empty bodies.
 */
using UnityEngine;

public class PlayerMgrToParticle : MonoBehaviour
{
	public static PlayerMgrToParticle Instance;
	[SerializeField]
	GameObject childObj;
	void Awake ()
	{
		Instance = this;
	}
	
	void OnEnable ()
	{
	}
	
	public void SetGameObjectState (bool state)
	{
	}
}
