/*
 * Keeps its child panel hidden whenever it is enabled and lets other scripts show or hide it
 * through Instance.
 */
using UnityEngine;

public class HP : MonoBehaviour
{
	public static HP Instance;
	[SerializeField]
	GameObject childObj;

	void Awake ()
	{
		Instance = this;
	}
	
	void OnEnable ()
	{
		childObj.SetActive(false);
	}
	
	public void SetGameObjectState (bool state)
	{
		childObj.SetActive(state);
	}
}
