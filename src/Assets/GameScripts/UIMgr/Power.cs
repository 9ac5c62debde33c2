/*
 * Registers Instance in Awake; OnEnable and SetGameObjectState have empty bodies.
 */
using UnityEngine;

public class Power : MonoBehaviour
{
	public static Power Instance;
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
