/*
 * Plays the FlyLc1 or FlyLc2 clip at 0.3 speed when asked.
 */
using UnityEngine;

public class Luchctr : MonoBehaviour {
	
	public Animation _Anim;
	
	public void ShowLAttack(){
		
		_Anim.Play("FlyLc1");
		_Anim["FlyLc1"].speed = .3f;
	}
	
	public void ShowRAttack(){
		_Anim.Play("FlyLc2");
		_Anim["FlyLc2"].speed = 0.3f;
	}
}
