/*
 * An empty behaviour: Start and Update have no body, so it adds nothing.
 */
using UnityEngine;

public class ArmNum : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
