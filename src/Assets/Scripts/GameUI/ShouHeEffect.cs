/*
 * Shows one of two assigned GameObjects and hides the other, switching between closed and open
 * states.
 */
using UnityEngine;

public class ShouHeEffect : MonoBehaviour
{
	public GameObject mCloseObj;

	public GameObject mOpenObj;

	public void close()
	{
		mCloseObj.SetActive(true);
		mOpenObj.SetActive(false);
	}

	public void open()
	{
		mCloseObj.SetActive(false);
		mOpenObj.SetActive(true);
	}
}
