/*
 * Animates two float properties, _FarCurve and _FarCurveH, on every material in CurveMaterial,
 * keeping all the materials at the same value. The first material is the reference: the getters
 * read it, and LerpTo and LerpToH ease its value toward a target and copy the result to the rest.
 * StartCurve and StartCurveH are endless coroutines that pick a random direction, ease one
 * property out and back, then hold it near zero for about ten seconds. BackToZero eases both
 * properties to zero in turn. All easing stalls while the player's ForwardSpeed is zero.
 */
using UnityEngine;
using System.Collections;

public class CurveChange : MonoBehaviour {

	/// <summary>
	/// Element 0 supplies the current value for every read, so an empty array makes the getters
	/// throw IndexOutOfRangeException.
	/// </summary>
	public Material[] CurveMaterial;
	public static CurveChange Instance;
	public float Speed = 0.01f;
	float start = 0;
	float _Speed = 0.1f;

	void Awake()
	{
		Instance = this;
	}

	void Start () {
		foreach (Material mt in CurveMaterial)
		{
			mt.SetFloat("_FarCurve", 0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable()
	{
	}

	public void EnableCurve()
	{
	}

	void OnApplicationQuit()
	{
	}

	public void StopCurve()
	{
	}

	IEnumerator BackToZero()
	{
		float start = 0;

		// yield return 1 just waits a frame; with mspeed 0.1 at 60 fps each step covers about
		// 0.17% of the remaining distance, so this loop runs for many seconds.
		while (Mathf.Abs(getCurrentFloat()) > 0.001f){
			LerpTo(0, 0.1f);
			yield return 1;
		}

		while (Mathf.Abs(getCurrentFloatH()) > 0.001f){
			LerpToH(0, 0.1f);
			yield return 1;
		}
		
		foreach (Material mt in CurveMaterial)
		{
			mt.SetFloat("_FarCurve", 0.001f);
			mt.SetFloat("_FarCurveH", 0.001f);
		}

	}

	void LerpToH(float target, float mspeed = 0.015f)

	{
		if (PlayerCtr.Instance.ForwardSpeed == 0)
		{
			return;
		}
		float start = CurveMaterial[0].GetFloat("_FarCurveH");
		// Mathf.Lerp clamps t to 0..1; for example start 1, target 0, deltaTime 0.02 and mspeed
		// 0.015 give t = 0.0003 and a new value of 0.9997.
		float cal = Mathf.Lerp(start, target, Time.deltaTime * mspeed);
		foreach (Material mt in CurveMaterial)
		{
			mt.SetFloat("_FarCurveH", cal);
		}
	}

	void LerpTo(float target, float mspeed = 0.015f)
	{
		if (PlayerCtr.Instance.ForwardSpeed == 0)
		{
			return;
		}
		float start = CurveMaterial[0].GetFloat("_FarCurve");
		float cal = Mathf.Lerp(start, target, Time.deltaTime * mspeed);
		foreach (Material mt in CurveMaterial)
		{
			mt.SetFloat("_FarCurve", cal);
		}
	}

	float getCurrentFloat()
	{
		return CurveMaterial[0].GetFloat("_FarCurve");
	}

	float getCurrentFloatH()
	{
		return CurveMaterial[0].GetFloat("_FarCurveH");
	}

	IEnumerator StartCurveH()
	{
		yield return new WaitForSeconds(1f);
		float t = 0f;

		while (true)
		{
			yield return 1;
			if (GameManger._CurrentGameState == GameState.GamePause)
			{
				yield return 1;
				continue;
			}
			// Random.Range on ints excludes the upper bound, so Dir is -1, 0, 1 or 2.
			int Dir = Random.Range(-1, 3);
			start = 0;
			if (BossMgr.Instance.BossShow || CellSceneMgr.Instance.mCurrentScene == SceneType.MOUNT)
			{
				Dir = 2;
			}
			int RandomTime = Random.Range(10, 20);

			if (Dir == 0)
			{
				yield return new WaitForSeconds(RandomTime);
			}
			else if (Dir == 2)
			{
				//需要变直

				t = 0;
				// Because of the &&, the loop stops once either value is within 0.001 of zero; the
				// write below then forces _FarCurveH to exactly 0.
				while (Mathf.Abs(getCurrentFloat()) > 0.001f && Mathf.Abs(getCurrentFloatH()) > 0.001f)
				{
					LerpToH(0);
					yield return 100;
				}
				foreach (Material mt in CurveMaterial)
				{
					mt.SetFloat("_FarCurveH", 0);
				}
			}
			else if (Dir == 1)
			{
				t = 1;
				//需要转弯
				while (t - getCurrentFloat() > 0.06f)
				{
					LerpToH(0.15f);
					yield return 100;
				}

				t = 0;
				while (Mathf.Abs(t - getCurrentFloat()) > 0.06f)
				{
					LerpToH(0);
					yield return 100;
				}

			}
			else if (Dir == -1)
			{
				t = 1;
				//需要转弯
				while (t - Mathf.Abs(getCurrentFloat()) > 0.06f)
				{
					LerpToH(-0.2f);
					yield return 100;
				}

				t = 0;
				while (Mathf.Abs(t - getCurrentFloat()) > 0.06f)
				{
					LerpToH(0);
					yield return 100;
				}

			}
			t = 0;

			while (t < 10)
			{
				t += Time.deltaTime;
				LerpToH(0);
				yield return 100;
			}




		}





	}


	IEnumerator StartCurve()
	{
		yield return new WaitForSeconds(1f);
		float t = 0f;

		while (true)
		{
			yield return 1;
			if (GameManger._CurrentGameState == GameState.GamePause)
			{
				yield return 1;
				continue;
			}
			
			int Dir = Random.Range(-1, 5);
			start = 0;
			if (BossMgr.Instance.BossShow)
			{
				Dir = 2;
				Debug.LogError("Boss-----------------------------------------");
			}
			int RandomTime = Random.Range(10, 20);
			// The remap turns 0 and 2, including the boss case, into -1, so -1 comes up on 3 of 6
			// rolls and 1, 3 and 4 on one roll each.
			if (Dir == 0 || Dir == 2)
			{
				Dir = -1;
			}

			if (Dir == 0)
			{
				yield return new WaitForSeconds(RandomTime);
			}
			else if (Dir == 2)
			{
				//需要变直

				t = 0;
				while (Mathf.Abs(getCurrentFloat()) > 0.001f && Mathf.Abs(getCurrentFloatH()) > 0.001f)
				{
					LerpTo(0);
					LerpToH(0);
					yield return 100;
				}
				foreach (Material mt in CurveMaterial)
				{
					mt.SetFloat("_FarCurve", 0);
					mt.SetFloat("_FarCurveH", 0);
				}
			}
			else if (Dir == 3)
			{
				t = 1;
				//需要转弯
				while (t - getCurrentFloatH() > 0.06f)
				{
					LerpToH(0.15f);
					yield return 100;
				}

				t = 0;
				while (Mathf.Abs(t - getCurrentFloatH()) > 0.06f)
				{
					LerpToH(0);
					yield return 100;
				}

			}
			else if (Dir == 4)
			{
				t = 1;
				//需要转弯
				while (t - Mathf.Abs(getCurrentFloatH()) > 0.06f)
				{
					LerpToH(-0.2f);
					yield return 100;
				}


				t = 0;
				while (Mathf.Abs(t - getCurrentFloatH()) > 0.06f)
				{
					LerpToH(0);
					yield return 100;
				}

			}
			else if (Dir == 1)
			{
				t = 1;
				//需要转弯
				while (t - getCurrentFloat() > 0.06f)
				{
					LerpTo(1);
					yield return 100;
				}

				t = 0;
				while (Mathf.Abs(t - getCurrentFloat()) > 0.06f)
				{
					LerpTo(0);
					yield return 100;
				}

			}
			else if (Dir == -1)
			{
				t = 1;
				//需要转弯
				while (t - Mathf.Abs(getCurrentFloat()) > 0.06f)
				{
					LerpTo(-1);
					yield return 100;
				}

				t = 0;
				while (Mathf.Abs(t - getCurrentFloat()) > 0.06f)
				{
					LerpTo(0);
					yield return 100;
				}

			}
			t = 0;

			// About ten seconds of accumulated frame time is spent easing _FarCurve back toward
			// zero before the next roll.
			while (t < 10)
			{
				t += Time.deltaTime;
				LerpTo(0);
				yield return 100;
			}




		}





	}







}
