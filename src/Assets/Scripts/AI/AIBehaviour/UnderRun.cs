/*
 * Runs a timed countdown sequence. Enabling it settles any forced path choice, removes the zombies
 * attached to the player, puts the player on a no-collision layer, and starts two coroutines.
 * ShowPartical waits out tutorial pauses, counts down on screen for BehaviourDuration seconds, and
 * plays the launch effects. It then restores speed and shadow and sets TimeOver, which ends
 * ShowAnim's particle trail. Finally it chooses, by game mode, boss state and wing stock, whether
 * to launch FastWing or show the power UI, and restores the player layer.
 */
using UnityEngine;
using System.Collections;

public class UnderRun : MonoBehaviour
{
	public float BehaviourDuration = 5.0f;
	public GameObject UnderRunPartical;
	public GameObject UnderRunParticalEnd;
	/// <summary>
	/// ShowPartical sets this once the launch effects have played; ShowAnim stops spawning when it
	/// turns true.
	/// </summary>
	bool TimeOver;

    void OnEnable()
    {

		if(PlayerManager.Instance.ForceChangeSpeed)
		{
			CellMgr.Instance.PlayerCanChoose = true;
			// Integer Random.Range excludes its upper bound, so RdNum is 1 or 2, a coin flip
			// between right and left for type T.
			int RdNum = Random.Range(1,3);
			if(PlayerManager.Instance._ForceChoosetype == ForceChooseType.T)
			{
				if(RdNum == 1){
					CellMgr.Instance.ChooseRightPath(false);
				}
				else{
					CellMgr.Instance.ChooseLeftPath(false);
				}
			}
			else if(PlayerManager.Instance._ForceChoosetype == ForceChooseType.L)
			{
				CellMgr.Instance.ChooseLeftPath(false);
			}
			else if(PlayerManager.Instance._ForceChoosetype == ForceChooseType.R)
			{
				CellMgr.Instance.ChooseRightPath(false);
			}
			
			// Choosing is allowed only around these calls, and clearing ForceChangeSpeed applies
			// the forced choice once.
			CellMgr.Instance.PlayerCanChoose = false;
			PlayerManager.Instance.ForceChangeSpeed = false;
		}
		// Assumes ZombiePt has at least 20 slots. Only the first child of each slot is destroyed,
		// 0.1 s later.
		for(int i = 0;i < 20;i++)
		{
			if(PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount > 0)
			{
				Destroy(PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).gameObject,0.1f);
			}
		}
		TouchScreen.CanLRMove = true;
		PlayerCtr.Instance.camTurnTLR = false;
        TimeOver = false;
        StopAllCoroutines();
        StartCoroutine("ShowPartical");
		StartCoroutine("ShowAnim");
		PlayerManager.Instance.CurrentPlayerinfo.transform.gameObject.SetActive(true);
		PlayerManager.Instance.CurrentPlayerinfo.transform.GetComponent<PlayerInfo>().Shadow.enabled = false;
		PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(false);
		PlayerManager.Instance.CurrentPlayerinfo.transform.gameObject.layer = GameLayer.KulouLayer;  //insure no collider
		PlayerCtr.Instance.PlayerCanMove = true;
		
		
    }
	
	IEnumerator ShowAnim()
	{
		while(!TimeOver)
		{
			GameObject obj = Instantiate(UnderRunPartical,PlayerManager.Instance.CurrentPlayerinfo.transform.position,Quaternion.identity) as GameObject;
			obj.SetActive(true);
			// About 20 trail particles per second until TimeOver.
			yield return new WaitForSeconds(0.05f);
		}
	}
    IEnumerator ShowPartical()
    {

        while (TutorialMgr.Instance.StopTime)
        {
            yield return 1;
        }
        PowerUIMove.Instance.ResetToStartState();
		PlayerCtr.Instance.ForwardSpeed = 30;
        float Start = 0;

		TweenScale Ts = UIMgr.Instance.TimeCntLabel.gameObject.GetComponent<TweenScale>();
		int LastNum = 0;
        // Start keeps counting while paused; only the label update is skipped.
        while (Start < BehaviourDuration)
        {
            Start += Time.deltaTime;
            if (GameManger._CurrentGameState != GameState.GamePause)
            {
                UIMgr.Instance.TimeCntLabel.gameObject.SetActive(true);
                // For example, 0.4 s elapsed shows 3 and 1.2 s shows 2. The tween replays only
                // when the number changes, and the tick sound plays only for values above zero.
                int Flore = 3 - Mathf.FloorToInt(Start);
                UIMgr.Instance.TimeCntLabel.text = Flore.ToString();
				if(LastNum != Flore)
				{
					LastNum = Flore;
					Ts.ResetToBeginning();
					Ts.PlayForward();
					if(Flore > 0)
					{
						SoundManager.Instance.PlayOneShot(EffectMusicType.TimeDi);
					}
				}
            }
            yield return 1;
        }
		UIMgr.Instance.TimeCntLabel.text = "Go!";

		SoundManager.Instance.PlayOneShot(EffectMusicType.TimeGo);

		Ts.ResetToBeginning();
		Ts.PlayForward();
		
        yield return new WaitForSeconds(1.0f);
		UIMgr.Instance.TimeCntLabel.gameObject.SetActive(false);

		PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(true);
        PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.Play("Run");
        GameObject obj = Instantiate(UnderRunPartical,PlayerManager.Instance.CurrentPlayerinfo.transform.position,Quaternion.identity) as GameObject;
		obj.SetActive(true);
		
		GameObject obj2 = Instantiate(UnderRunParticalEnd,PlayerManager.Instance.CurrentPlayerinfo.transform.position,Quaternion.identity) as GameObject;
		obj2.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
		obj2.transform.localPosition = Vector3.zero;
		obj2.SetActive(true);
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("JumpForInfect",0.1f,QueueMode.PlayNow,PlayMode.StopSameLayer);
        // CompleteOthers makes Run2 start after JumpForInfect finishes.
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Run2",0.1f,QueueMode.CompleteOthers,PlayMode.StopSameLayer);
		SoundManager.Instance.PlayOneShot(EffectMusicType.Smile);

		SoundManager.Instance.PlayOneShot(EffectMusicType.Jump);
		yield return new WaitForSeconds(0.6f);
		TimeOver = true;
		PlayerManager.Instance.CurrentPlayerinfo.transform.GetComponent<PlayerInfo>().Shadow.enabled = true;
        // Disabling the component does not stop this running coroutine, so the steps below still
        // execute.
        enabled = false;
		PlayerCtr.Instance.ForwardSpeed = 70;
		
		if(!TutorialMgr.Instance.IsTutorial && GameManger._CurrentGameState != GameState.GmaeDeathRun)
		{
			Debug.LogError("TimeCnt.NeedCnt============="+TimeCnt.NeedCnt);
			// Each challenge start clears IsFirstUse, so this block acts only on the first use.
			if(ChallengeTaskMgr.IsFirstUse)
			{
				if(TimeCnt.NeedCnt )
				{
					TimeCnt.Instance.StartTimeCnt();
					ChallengeTaskMgr.IsFirstUse = false;
				}
				
				if(ChallengeTaskMgr.NeedOccurBear)
				{
					BearMgr.Instance.SpwanBear();
					BearCnt.Instance.ShowBearCnt();
					ChallengeTaskMgr.IsFirstUse = false;
					
				}
			}
			
			 
			var It = PropMgr.Instance.RandomStToolsList;
			bool HasWing = false;
			ToolsInshopType typeL = ToolsInshopType.BigMedical;
			// Stops at the first RWing or DWing in the random tool list.
			for(int i = 0;i < It.Count;i++)
			{
				ToolsInshopType type = (ToolsInshopType)It[i];
				if(type == ToolsInshopType.RWing|| type == ToolsInshopType.DWing)
				{
					HasWing = true;
					typeL = type;
					break;
				}
			}
			 
			if(PlayerDataMgr.Instance.GetPurchasedPropNum(ToolsInshopType.DWing)  >  0  || 
					PlayerDataMgr.Instance.GetPurchasedPropNum(ToolsInshopType.RWing)  >  0 || HasWing)
			{
				// In CG and WJ modes, the wing launches automatically after 0.5 s and one wing is
				// taken from the per-game count. Other modes only slide the power UI into view,
				// unless a boss is showing or the mode is ModeLess.
				if(PlayerDataMgr.WingNuminSingleGame > 0 || HasWing)
				{					
					if(MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
					{
						yield return new WaitForSeconds(0.5f);
						AIMgr.Instance.EnableAI(PlayerAI.FastWing);
						PlayerDataMgr.WingNuminSingleGame --;
					}else{
						if(!BossMgr.Instance.BossShow)
						{
							if(!(MainMenu.Instance._CurrentModel == GameMode.ModeLess) ){
								PowerUIMove.Instance.MoveToBeSeen();
							}
						}
					}
				}else{
					if(!BossMgr.Instance.BossShow)
					{
						if( !(MainMenu.Instance._CurrentModel == GameMode.ModeLess) ){
							PowerUIMove.Instance.MoveToBeSeen();
						}
					}
				}
			}else{
				if(!BossMgr.Instance.BossShow)
				{
					if( !(MainMenu.Instance._CurrentModel == GameMode.ModeLess) ){
						PowerUIMove.Instance.MoveToBeSeen();
					}
				}else{
					// With a boss on screen and no wings, CG and WJ show the boss mask along with
					// the power UI; other modes hide the power UI.
					if(MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
					{
						HPAndRMove.Instance.ShowBossMask();
						PowerUIMove.Instance.MoveToBeSeen();
					}else{
						PowerUIMove.Instance.MoveToNoSeen();
						
					}
				}
			}
		}
		// Reached after every branch above, including the wing launch, and undoes the layer change
		// made in OnEnable.
		PlayerManager.Instance.CurrentPlayerinfo.transform.gameObject.layer = GameLayer.PlayerLayer;
    }
	
	
	/// <summary>
	/// StopAllCoroutines skips the layer restore at the end of ShowPartical, so it is repeated
	/// here; ShowAnim stops along with it.
	/// </summary>
	public void Reset()
	{
		StopAllCoroutines();
		UIMgr.Instance.TimeCntLabel.gameObject.SetActive(false);
		enabled = false;
		PlayerManager.Instance.CurrentPlayerinfo.transform.gameObject.layer = GameLayer.PlayerLayer;
	}
}
