using UnityEngine;

/// <summary>
/// Ä§ÓðµÀ¾ß
/// </summary>
public class Demonwing : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
