using UnityEngine;
using System.Collections;

/// <summary>
/// Counts play time on TimeLabel as M:SS while the counter isn't paused and the game state is
/// GameRunning. It publishes the whole seconds in the static TotalUseTime, which challenge checks
/// read. StartTimeCnt begins counting and also resets it.
/// </summary>
public class TimeCnt : MonoBehaviour {
	
	public static TimeCnt Instance = null;
	public UILabel TimeLabel;
	
	
	public static int TotalUseTime ;
	
	public static bool NeedCnt;
	
	bool IsPause ;

	void Start()
	{
		Instance = this;
	}
		

	void OnEnable()
	{
	}
	
	public void StartTimeCnt()
	{
		IsPause = false;
		TimeLabel.gameObject.SetActive(true);
		TimeLabel.text = "0:00";
		// Stopping by name first keeps a single counting loop, and a restart counts from zero
		// because the elapsed time lives inside the coroutine.
		base.StopCoroutine("Timecnt");
		base.StartCoroutine("Timecnt");
	}
	
	public void HideTimeCnt()
	{
		TimeLabel.gameObject.SetActive(false);
		base.StopCoroutine("Timecnt");
	}
	
	public void Pause()
	{
		IsPause = true;
	}
	
	public void ContinueTimeCnt()
	{
		IsPause = false;
	}
	
	
	IEnumerator Timecnt()
	{
		float T_Ctn = 0;
		int Min = 0;
		int sec = 0;
		string TStr="0:00";
		while(true)
		{
			// Yielding a non-null value waits one frame, so the time is added up once per frame.
			yield return 1;
		
			if(!IsPause)
			{
				
			if(GameManger._CurrentGameState == GameState.GameRunning)
			{
				T_Ctn += Time.deltaTime;
				
				Min = (int)(T_Ctn/60);
				// Example: 65.2 seconds gives Min 1 and sec 5, shown as "1:05", with TotalUseTime
				// 65.
				sec = (int)(T_Ctn%60);
				
				if(sec<10)
				{
					TStr = Min.ToString()+":0"+sec.ToString();
				}
				else 
				{
					TStr = Min.ToString()+":"+sec.ToString();
				}
				
				TimeLabel.text = TStr;
				TotalUseTime = Min*60+sec;
			}

			}
		}		
	}	
}
