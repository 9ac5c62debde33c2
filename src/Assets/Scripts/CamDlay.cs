/*
 * On every enable, sets the referenced camera's depth and far clip plane from inspector values and
 * turns the camera on.
 */
using UnityEngine;
using System.Collections;

public class CamDlay : MonoBehaviour {

	[SerializeField] Camera LocalCam;
	[SerializeField] int localDepth;
	[SerializeField] float Far=1000;
	void OnEnable()
	{
		LocalCam.depth=localDepth;
		LocalCam.enabled=true;
		LocalCam.farClipPlane=Far;
	}
	IEnumerator CheckLoad()
	{
		LocalCam.farClipPlane=Far;
		yield return 1;
    }  
}
