/*
 * Each frame while IsStartMove is set, moves the object along moveDirect at moveSpeed units per
 * second.
 */
using UnityEngine;

public class NPCMove : MonoBehaviour
{
	[SerializeField]
	private Vector3 moveDirect = Vector3.zero;
	[SerializeField]
	private	float moveSpeed = 1;
	public bool IsStartMove = false;

	private void Update()
	{
		if(IsStartMove)
		{
			transform.Translate(moveDirect * moveSpeed * Time.deltaTime, Space.Self);
		}
	}
}
