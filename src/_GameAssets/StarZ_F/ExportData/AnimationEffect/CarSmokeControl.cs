/*
 * Tilts two exhaust-smoke transforms when the car turns. The public methods snap both to a fixed
 * ±15° tilt on x and start or stop the CarExos sound. Four coroutines, started from the Y, U, G
 * and H keys, turn both transforms gradually around their local up axis by the shared static
 * rotateAngle. OnEnable resets them to the rest rotation.
 */
using UnityEngine;
using System.Collections;

public class CarSmokeControl : MonoBehaviour {
	public static CarSmokeControl Instance;
	/// <summary>
	/// Static, so every instance shares it and it carries over from one coroutine to the next; it
	/// is the number of degrees turned per frame.
	/// </summary>
	static float rotateAngle = 0;
	[SerializeField]
	private Transform smokeL;
	[SerializeField]
	private Transform smokeR;

	private bool isLeft;

	void Awake () {
		Instance = this;
	}

	void OnEnable(){
		//设置初始旋转的角度
		Quaternion x = Quaternion.Euler(new Vector3(0,-180,90));
		smokeL.localRotation = x;
		smokeR.localRotation = x;
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Y)) {
			Debug.LogError("Y is Do!");
			// Each key requests a stop of the opposite-direction coroutine by name before starting
			// its own.
			StopCoroutine("smokeRotateBackFromLeft");
			StartCoroutine(smokeRotateToLeft());
		}	
		if (Input.GetKeyDown (KeyCode.U)) {
			Debug.LogError("U is Do!");
			StopCoroutine("smokeRotateToLeft");
			StartCoroutine(smokeRotateBackFromLeft());
		}	
		if (Input.GetKeyDown (KeyCode.G)) {
			Debug.LogError("G is Do!");
			StopCoroutine("smokeRotateBackFromRight");
			StartCoroutine(smokeRotateToRight());
		}	
		if (Input.GetKeyDown (KeyCode.H)) {
			Debug.LogError("H is Do!");
			StopCoroutine("smokeRotateToRight");
			StartCoroutine(smokeRotateBackFromRight());
		}	
	}

	public void SmokeRotateToLeft(){
		// Tilts only while the parent object is active.
		if(transform.parent.gameObject.activeSelf)
		{
			Quaternion x = Quaternion.Euler(new Vector3(15,-180,90));
			smokeL.localRotation = x;
			smokeR.localRotation = x;
			SoundManager.Instance.PlayOneShot(EffectMusicType.CarExos, 0);
		}
	}	
	
	public void SmokeRotateBackFromLeft(){
		Quaternion x = Quaternion.Euler(new Vector3(0,-180,90));
		smokeL.localRotation = x;
		smokeR.localRotation = x;	
		SoundManager.Instance.StopOneShot(EffectMusicType.CarExos);
	}	
	
	public void SmokeRotateToRight(){
		if(transform.parent.gameObject.activeSelf)
		{
			Quaternion x = Quaternion.Euler(new Vector3(-15,-180,90));
			smokeL.localRotation = x;
			smokeR.localRotation = x;
			SoundManager.Instance.PlayOneShot(EffectMusicType.CarExos, 0);	
		}	
	}
	
	
	
	public void SmokeRotateBackFromRight(){		
		Quaternion x = Quaternion.Euler(new Vector3(0,-180,90));
		smokeL.localRotation = x;
		smokeR.localRotation = x;
		SoundManager.Instance.StopOneShot(EffectMusicType.CarExos);	
	}
	
	//左移
	IEnumerator smokeRotateToLeft(){
		// rotateAngle falls by 5 per second. From 0 it passes -3 after about 0.6 s. Each frame
		// turns by the current angle, so the turn speeds up as it goes.
		while(smokeL.localRotation.x<10 && rotateAngle > -3){
			smokeL.transform.Rotate(Vector3.up,rotateAngle,Space.Self);
			smokeR.transform.Rotate(Vector3.up,rotateAngle,Space.Self);
			rotateAngle-=Time.deltaTime*5;
			yield return null;
		}
		isLeft = true;
	}	
	
	//左移复原
	IEnumerator smokeRotateBackFromLeft(){
		// Turns about the opposite axis while rotateAngle climbs by 10 per second. From -3 it
		// reaches 0 after about 0.3 s.
		while(rotateAngle < 0){
			smokeL.transform.Rotate(-Vector3.up,rotateAngle,Space.Self);
			smokeR.transform.Rotate(-Vector3.up,rotateAngle,Space.Self);
			rotateAngle+=Time.deltaTime*10;
			yield return null;
		}
	}
	
	//右移
	IEnumerator smokeRotateToRight(){
		// Mirror of the left turn: rotateAngle rises by 5 per second until it reaches 3, about 0.6
		// s from 0.
		while(rotateAngle < 3){
			smokeL.transform.Rotate(Vector3.up,rotateAngle,Space.Self);
			smokeR.transform.Rotate(Vector3.up,rotateAngle,Space.Self);
			rotateAngle+=Time.deltaTime*5;
			yield return null;
		}
	}
	
	//右移复原
	IEnumerator smokeRotateBackFromRight(){
		// Return from the right: rotateAngle falls by 10 per second back to 0, about 0.3 s from 3.
		while(rotateAngle > 0){
			smokeL.transform.Rotate(-Vector3.up,rotateAngle,Space.Self);
			smokeR.transform.Rotate(-Vector3.up,rotateAngle,Space.Self);
			rotateAngle-=Time.deltaTime*10;
			yield return null;
		}
	}
}
