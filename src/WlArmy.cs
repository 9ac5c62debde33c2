/*
 * Plays one of three clips at 0.15 speed in answer to the left, right and middle attack messages.
 */
using UnityEngine;

public class WlArmy : MonoBehaviour
{
	public  Animation _Anim;
	public void ShowLAttack()
	{
		_Anim.Play("qing1");
		_Anim["qing1"].speed = 0.15f;
	}
	
	public void ShowRAttack()
	{
		_Anim.Play("qing2");
		_Anim["qing2"].speed = 0.15f;
	}
	
	public void ShowMAttack()
	{
        _Anim.Play("qing3");
        _Anim["qing3"].speed = 0.15f;
	}
	
}
