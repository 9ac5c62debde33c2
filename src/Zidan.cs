/*
 * Moves the object along its world forward direction at 500 units per second.
 */
using UnityEngine;
public class Zidan : MonoBehaviour
{
	

	void Update()
	{
		transform.Translate(transform.forward * Time.deltaTime * 500, Space.World);
	}
}
