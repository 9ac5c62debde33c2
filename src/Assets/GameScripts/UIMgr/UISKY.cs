/*
 * Registers Instance in Awake; its state and tween methods have empty bodies.
 */
using UnityEngine;

public class UISKY : MonoBehaviour
{
	public static UISKY Instance;
	[SerializeField]
	GameObject childObj;
	
	[SerializeField]
	TweenRotation Tr;
	void Awake ()
	{
		Instance = this;
		
		
	}

	
	public void SetGameObjectState (bool state)
	{
		
	}
	
	public void StartTween ()
	{
	}
	
	public void EndTween ()
	{
	}
}
