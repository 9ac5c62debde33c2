using UnityEngine;

public class TurtleArray : MonoBehaviour {
	
	/// <summary>
	/// The child.
	/// </summary>
	public GameObject[] Child = new GameObject[8];
	
	/// <summary>
	/// The can move.
	/// </summary>
	bool canMove = false; 
	
	
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable(){
		canMove = false;
	}	
	
	/// <summary>
	/// Starts the move.
	/// </summary>
	public void startMove(){
		canMove = true;
		Debug.LogError("Move----------------------------------");
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {		
		if(canMove){
			// Moves along its own forward axis at 20 units per second after startMove. OnEnable
			// stops it again.
			transform.Translate(Vector3.forward *Time.deltaTime*20.0f);		
		}
	}
}
