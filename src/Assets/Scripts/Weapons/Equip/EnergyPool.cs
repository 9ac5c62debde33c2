using UnityEngine;

/// <summary>
/// ÄÜÔ´³Ø
/// </summary>
public class EnergyPool : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
