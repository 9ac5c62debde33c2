/*
 * A click target with no behavior of its own; both handlers are empty.
 */
using UnityEngine;

public class MyFriendBtn : MonoBehaviour
{
	void Start ()
	{
		
	}
    
	void OnClick ()
    {
    }
}
