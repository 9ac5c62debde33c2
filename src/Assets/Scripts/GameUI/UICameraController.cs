/*
 * Holds a static Instance, set in Awake; ActiveUICamera enables the serialized NGUI UICamera
 * component.
 */
using UnityEngine;

public class UICameraController : MonoBehaviour
{
	public static UICameraController Instance;

	[SerializeField]
	private UICamera uiCamera;

	private void Awake()
	{
		Instance = this;
	}

	public void ActiveUICamera()
	{
		Debug.LogError("DisActive UI Cam-----111111--------------------");
		uiCamera.enabled = true;
	}

	public void DisactiveUICamera()
	{
		Debug.LogError("DisActive UI Cam-----------23333--------------");
	}
}
