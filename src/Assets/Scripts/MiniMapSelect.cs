/*
 * Runs the level screen inside a map: picking a level, showing its star goals and rewards, then
 * grading a finished run. Level data comes from a JSON resource keyed first by "Scene{map}" and
 * then by level keys such as "2-3", each with star1 to star3 texts and reward1 to reward3 strings
 * of the form "type&amount". Next stores the chosen key under the "CurrSelectGq" pref, and after a
 * run CheckCurrentGqTask and UnlockminiGuanQia read it back together with
 * MapSelect.CurrentSelectMapId. The best star count per level persists as
 * "{map}_{level}_State_Star".
 */
using UnityEngine;
using System.Collections.Generic;
using IxvatecMiniJSON;


public class MiniMapSelect : MonoBehaviour 
{
	public static MiniMapSelect Instance;
	private Dictionary<string,object> GuanQiaDictInfo= new Dictionary<string, object>();

	/// <summary>
	/// Level items in display order: entry n-1 is level n, and UnlockminiGuanQia treats 6 as the
	/// last level.
	/// </summary>
	[SerializeField ]private List<GuanQiaItem> LocalGuanQiaList= new List<GuanQiaItem>();

	public GameObject RootObj;

	public UILabel TitleName;

	private GuanQiaItem _CurrentSelectItem;
	public GameObject TutorialGQobj;
	public int StartID;
	public UIScrollBar Sc_Local;
	/// <summary>
	/// Key of the level last shown by ShowInfo; Next stores it as "CurrSelectGq".
	/// </summary>
	public string CurrentKeyCgNum =string.Empty ;
	public UILabel CanGetCoinLb,CanGetGemsLb;
	/// <summary>
	/// Task ids for the three stars of the chosen level. Next reads three entries, so
	/// SetCurrStarTask must have run first.
	/// </summary>
	public List<int >CurrStarTaskId=new List<int >();
	
	/// <summary>
	/// Targets for the delayed star reveals, kept in fields because Invoke cannot pass arguments.
	/// </summary>
	private GameObject StarAnimObj,StarAnimObj2,StarAnimObj3;
	public UILabel[] _DescLabel =new UILabel[3];
	void Awake()
	{
		Instance = this;
	}
	void Start () 
	{
		LoadmapInfo();
		TutorialGQobj.SetActive(false);
		StartID=0;
	}

	public void UnSelectAllItem()
	{
		for(int i=0;i<LocalGuanQiaList.Count;i++){
			LocalGuanQiaList[i].UnSelect();
		}
	}
	/// <summary>
	/// Levels 1 to 4 set the scrollbar to 0, later levels to 1.
	/// </summary>
	public void SetScrollbarPos(int Id)
	{
		if(Id<=4)
		{
			Sc_Local.value=0;
		}
		else{
			Sc_Local.value=1f ;
		}
	}


	#region UI Related
	/// <summary>
	/// Shows only what the stars not yet earned can still pay. The stored value looks like
	/// "2_3_Star=1&amp;0&amp;0"; only the part after '=' is read, and a missing pref counts as no
	/// stars.
	/// </summary>
	public void ShowInfo(string KeyGqNum ="1-1",GuanQiaItem Ori=null)
	{
		string curmap="Scene" + MapSelect.CurrentSelectMapId.ToString();
		Dictionary<string,object> curdict=GetQuanqiaDict(curmap);
		Dictionary<string,object> cgdict=curdict[KeyGqNum] as Dictionary<string,object>;
		string string1=cgdict["star1"].ToString();
		string string2=cgdict["star2"].ToString();
		string string3=cgdict["star3"].ToString();

		_DescLabel[0].text=string1;
		_DescLabel[1].text=string2;
		_DescLabel[2].text=string3;

		TitleName.text=KeyGqNum;
		_CurrentSelectItem=Ori;
		CurrentKeyCgNum=KeyGqNum;

		string Str_reward1=cgdict["reward1"].ToString();
		int reward11=int.Parse(Str_reward1.Split('&')[0].ToString()); //0 代表金币 ，1代表钻石
		int reward12=int.Parse(Str_reward1.Split('&')[1].ToString()); 
		string Str_reward2=cgdict["reward2"].ToString();
		int reward21=int.Parse(Str_reward2.Split('&')[0].ToString()); //0 代表金币 ，1代表钻石
		int reward22=int.Parse(Str_reward2.Split('&')[1].ToString()); 
		string Str_reward3=cgdict["reward3"].ToString();
		int reward31=int.Parse(Str_reward3.Split('&')[0].ToString()); //0 代表金币 ，1代表钻石
		int reward32=int.Parse(Str_reward3.Split('&')[1].ToString()); 
		
		string pre=KeyGqNum.Replace("-","_");
		string StarStatus = SPPrefs.GetString(pre+"_State_Star",pre+"_Star=0&0&0");
		string StarArray=StarStatus.Split('=')[1];
		int a3=int.Parse(StarArray.Split('&')[0]);
		int a4=int.Parse(StarArray.Split('&')[1]);
		int a5=int.Parse(StarArray.Split('&')[2]);
		int LastStarCnt=a3+a4+a5;
		int CanGetGems=0;
		int CanGetCoins=0;
		// Each stored star removes one reward from the front. With one star stored, reward2 "0&50"
		// and reward3 "1&5", it shows 50 coins and 5 gems; three stored stars show 0 and 0.
		switch(LastStarCnt)
		{
			case 0:
				if(reward11==1){
					CanGetGems+=reward12;
				}
				else{
					CanGetCoins+=reward12;
				}
				if(reward21==1){
					CanGetGems+=reward22;
				}
				else{
					CanGetCoins+=reward22;
				}
				if(reward31==1){
					CanGetGems+=reward32;
				}
				else{
					CanGetCoins+=reward32;
				}
				break;
			case 1:
				if(reward21==1){
					CanGetGems+=reward22;
				}
				else{
					CanGetCoins+=reward22;
				}
				if(reward31==1){
					CanGetGems+=reward32;
				}
				else{
					CanGetCoins+=reward32;
				}
				break;
			case 2:
				if(reward31==1){
					CanGetGems+=reward32;
				}
				else{
					CanGetCoins+=reward32;
				}
				break;
			case 3:
				CanGetGems=0;
				CanGetCoins=0;
				break;
		}
		CanGetCoinLb.text=CanGetCoins.ToString();
		CanGetGemsLb.text=CanGetGems.ToString();
	}



	#endregion
	public void ShowMiniMap()
	{
		RootObj.SetActive(true);
		// The pref holds a 1-based level number, reset to "1" by MapSelect.UnlockScene.
		string LastStar=SPPrefs.GetString("MiniSelect","1");
		int num=int.Parse(LastStar.ToString())-1;
		Debug.LogError("Latsr ================"+LastStar);
		LocalGuanQiaList[num].ShowSelect();
	}
	/// <summary>
	/// Needs "CurrSelectGq" in the "map-level" form that Next stores. "1-3" selects level 4 and
	/// writes "1_4_State"=1; "2-6" runs past level 6 and unlocks map 3 instead, while "4-6" only
	/// switches to the last-level button.
	/// </summary>
	public void UnlockminiGuanQia()
	{
		string LastStar=SPPrefs.GetString("CurrSelectGq",string.Empty);
		int curNum=int.Parse(LastStar.Split('-')[1].ToString())+1;
		string preKey=LastStar.Split('-')[0].ToString();
		if(curNum<=6)
		{
			LocalGuanQiaList[curNum-1].ShowSelect();

			string CurKey=preKey+"_"+curNum.ToString()+"_State";
			SPPrefs.SetInt(CurKey,1);
			Debug.LogError("Unlock Guan qia  ============"+CurKey);
			ChuangGuanOver.Instance.LastCgBtn.gameObject.SetActive(false);
			ChuangGuanOver.Instance.NormalCgBtn.gameObject.SetActive(true);
		}
		else {
			int CurrKey=int.Parse(preKey)+1;
			if(CurrKey>4){
				ChuangGuanOver.Instance.LastCgBtn.gameObject.SetActive(true);
				ChuangGuanOver.Instance.NormalCgBtn.gameObject.SetActive(false);
				return;
			}
			ChuangGuanOver.Instance.LastCgBtn.gameObject.SetActive(false);
			ChuangGuanOver.Instance.NormalCgBtn.gameObject.SetActive(true);
			MapSelect.Instance.UnlockScene(CurrKey);
		}
	}
	public void CheckCurrentGqTask(List<GameObject>starlist,UILabel GemsLabel,UILabel CoinsLabel)
	{
		string localpre=SPPrefs.GetString("CurrSelectGq",string.Empty);
		if(!string.IsNullOrEmpty(localpre)){
			int num= int.Parse(localpre.Split('-')[1].ToString());
			Debug.LogError("Check Key  num = "+num);
			// Task ids are offset by 18 per map: map 2 with StartaskId {1,2,3} checks ids 19, 20
			// and 21.
			int a1=LocalGuanQiaList[num-1].StartaskId[0]+(MapSelect.CurrentSelectMapId-1)*18;
			int a2=LocalGuanQiaList[num-1].StartaskId[1]+(MapSelect.CurrentSelectMapId-1)*18;
			int a3=LocalGuanQiaList[num-1].StartaskId[2]+(MapSelect.CurrentSelectMapId-1)*18;
			bool b1=ChallengeTaskMgr.Instance.checkTask(a1);
			bool b2=ChallengeTaskMgr.Instance.checkTask(a2);
			bool b3=ChallengeTaskMgr.Instance.checkTask(a3);
			Debug.LogError("Star123 ===||"+b1+"||"+b2+"||"+b3+"||Key="+localpre);
			// The first star is required. Without it the run counts as failed and nothing is
			// stored.
			if(!b1){
				ChuangGuanOver.Instance.ShowFailed();
				return;
			}
			Debug.LogError("key ==============================="+localpre);
			string curmap="Scene" + MapSelect.CurrentSelectMapId.ToString();
			Dictionary<string,object> curdict=GetQuanqiaDict(curmap);
			Dictionary<string,object> cgdict=curdict[localpre] as Dictionary<string,object>;
			
			// Stars 2 and 3 count independently, so a run passing tasks 1 and 3 scores 2 and is
			// stored as "1&1&0".
			int StarCnt=1;
			if(b2){
				StarCnt++;
			}
			if(b3){
				StarCnt++;
			}
			string Str_reward1=cgdict["reward1"].ToString();
			int reward11=int.Parse(Str_reward1.Split('&')[0].ToString()); //0 代表金币 ，1代表钻石
			int reward12=int.Parse(Str_reward1.Split('&')[1].ToString()); 
			string Str_reward2=cgdict["reward2"].ToString();
			int reward21=int.Parse(Str_reward2.Split('&')[0].ToString()); //0 代表金币 ，1代表钻石
			int reward22=int.Parse(Str_reward2.Split('&')[1].ToString()); 
			string Str_reward3=cgdict["reward3"].ToString();
			int reward31=int.Parse(Str_reward3.Split('&')[0].ToString()); //0 代表金币 ，1代表钻石
			int reward32=int.Parse(Str_reward3.Split('&')[1].ToString()); 
			Debug.LogError("R1==="+reward31+"||Rnum="+reward32);
			int GetGems=0;
			int GetCoins=0;
			string NewStarStr ="";
			TweenScale ts1=starlist[0].gameObject.GetComponent<TweenScale>();
			TweenScale ts2=starlist[1].gameObject.GetComponent<TweenScale>();
			TweenScale ts3=starlist[2].gameObject.GetComponent<TweenScale>();
			// Sums the first StarCnt rewards, hides all three stars and reveals the earned ones
			// through Invoke after 1, then 1.5 or 2, then 3 seconds.
			switch (StarCnt)
			{
			case 1:
				if(reward11==1) //Gems
				{
					GetGems+=reward12;
				}
				else
				{
					GetCoins+=reward12;
				}
				starlist[0].gameObject.SetActive (false);
				starlist[1].gameObject.SetActive (false);
				starlist[2].gameObject.SetActive (false);
				StarAnimObj=starlist[0].gameObject;
				Invoke("InvokeShow",1f);
				NewStarStr="1&0&0";
				break;
			case 2:
				if(reward11==1) //Gems
				{
					GetGems+=reward12;
				}
				else
				{
					GetCoins+=reward12;
				}
				if(reward21==1) //Gems
				{
					GetGems+=reward22;
				}
				else
				{
					GetCoins+=reward22;
				}
				starlist[0].gameObject.SetActive (false);
				starlist[1].gameObject.SetActive (false);
				starlist[2].gameObject.SetActive (false);
				
				StarAnimObj=starlist[0].gameObject;
				Invoke("InvokeShow",1f);

				StarAnimObj2=starlist[1].gameObject;
				Invoke("InvokeShow2",1.5f);
				
				NewStarStr="1&1&0";
				break;
			case 3:
				if(reward11==1) //Gems
				{
					GetGems+=reward12;
				}
				else
				{
					GetCoins+=reward12;
				}
				if(reward21==1) //Gems
				{
					GetGems+=reward22;
				}
				else
				{
					GetCoins+=reward22;
				}
				if(reward31==1) //Gems
				{
					GetGems+=reward32;
				}
				else
				{
					GetCoins+=reward32;
				}
				starlist[0].gameObject.SetActive (false);
				starlist[1].gameObject.SetActive (false);
				starlist[2].gameObject.SetActive (false);
				NewStarStr="1&1&1";
				StarAnimObj=starlist[0].gameObject;
				Invoke("InvokeShow",1f);
				
				StarAnimObj2=starlist[1].gameObject;
				Invoke("InvokeShow2",2f);
				
				StarAnimObj3=starlist[2].gameObject;
				Invoke("InvokeShow3",3f);
				break;
			}
			
			string str1=localpre.Replace("-","_");
			string NewStarkey=str1 +"_Star="+NewStarStr;
			string OldStarKey = SPPrefs.GetString(str1+"_State_Star",str1+"_Star=0&0&0");
			string StarArray=OldStarKey.Split('=')[1];
			int last1=int.Parse(StarArray.Split('&')[0]);
			int last2=int.Parse(StarArray.Split('&')[1]);
			int last3=int.Parse(StarArray.Split('&')[2]);
			int LastStarCnt=last1+last2+last3;
			Debug.LogError("Last_StarCnt_Get ===="+LastStarCnt+"|Str|======"+OldStarKey);
			// Only improvement pays: the totals drop what earlier stars already earned. With one
			// star stored, three now, and rewards "0&100", "0&50", "1&5", the result is 150−100 =
			// 50 coins and 5 gems; with two stored, only reward3 remains.
			if(StarCnt<=LastStarCnt){
				GemsLabel.text=0.ToString();
				CoinsLabel.text=0.ToString();
			}
			else{
				switch(LastStarCnt)
				{
					case 0:
						break;
					case 1:
						if(reward11==1){
							GetGems-=reward12;
						}
						else{
							GetCoins-=reward12;
						}
					break;
					case 2:
						if(reward31==1){
							GetGems=reward32;
							GetCoins=0;
						}
						else{
							GetCoins=reward32;
							GetGems=0;
						}
					break;
				}
				GemsLabel.text=GetGems.ToString();
				CoinsLabel.text=GetCoins.ToString();
			}

			// The stored best changes only on a higher count, so a worse run never lowers it.
			if(StarCnt>LastStarCnt) SPPrefs.SetString(str1+"_State_Star",NewStarkey);
			Debug.LogError("Gems Num ===="+GetGems+"||Coins Num ==="+GetCoins+"||Star Key ==="+NewStarkey+"||"+str1);
			// b1 is always true once this point is reached.
			if(b1){
				ChuangGuanOver.Instance.showSuccess();
			}

		}
	}
	/// <summary>
	/// Reactivates the star and replays its TweenScale from the beginning.
	/// </summary>
	private void InvokeShow()
	{
		GameObject Actobj=StarAnimObj;
		Actobj.SetActive(true);
		Actobj.GetComponent<TweenScale>().ResetToBeginning();
		Actobj.GetComponent<TweenScale>().PlayForward();
	}
	private void InvokeShow2()
	{
		GameObject Actobj=StarAnimObj2;
		Actobj.SetActive(true);
		Actobj.GetComponent<TweenScale>().ResetToBeginning();
		Actobj.GetComponent<TweenScale>().PlayForward();
	}
	private void InvokeShow3()
	{
		GameObject Actobj=StarAnimObj3;
		Actobj.SetActive(true);
		Actobj.GetComponent<TweenScale>().ResetToBeginning();
		Actobj.GetComponent<TweenScale>().PlayForward();
	}
	public void HaideMiniMap()
	{
		RootObj.SetActive(false);
	}

	private void LoadmapInfo()
	{
		TextAsset a=Resources.Load("JsonFiles/Guaqia") as TextAsset;
		string jsonString=a.ToString();
		GuanQiaDictInfo=Json.Deserialize(jsonString) as Dictionary<string,object>;
	}
	/// <summary>
	/// Returns null when the key is absent, and callers index the result without checking.
	/// </summary>
	public Dictionary<string ,object> GetQuanqiaDict(string Key)
	{
		if(GuanQiaDictInfo.ContainsKey(Key)){
			return GuanQiaDictInfo[Key] as Dictionary<string ,object>;
		}
		Debug.LogError("not exist the Key||"+Key);
		return null;
	}

	#region EventCallBack
	public void Next(){
		// The tutorial step advances before the lock check, so it moves on even when the level is
		// locked.
		if(TutorialMgr.Instance.IsTutorial && TutorialMgr.Instance._CurrentState == TutorialMgr.TutorialState.ChooseGuanQia){
			HideTutorialGuanqia();
			TutorialMgr.Instance.NextStep();
		}
		// _CurrentSelectItem comes from ShowInfo's second argument.
		if(_CurrentSelectItem.IsLocked()){
			NtfMgr.Instance.ShowNtf("您尚未解锁该场景",NtfSize.min,1,NtfLabelColorType.White);
			return ;
		}
		HaideMiniMap ();

		MainMenu.Instance.SFPageBtn_P_CG.SetActive (true);
		MainMenu.Instance.SFPageBtn_P_TZ.SetActive (false);
		MainMenu.Instance.FPageBtn_P.SetActive (false);
		MainMenu.Instance.ShowroleSelect ();
		// Stores the key before play starts, because grading and unlocking after the run read it
		// back.
		SPPrefs.SetString ("CurrSelectGq", CurrentKeyCgNum);
		ChallengeTaskMgr.Instance.SetActiveTask(CurrStarTaskId[0],CurrStarTaskId[1],CurrStarTaskId[2]);
	}
	public void Back(){
		MapSelect.Instance.ShowMapSelect();
		HaideMiniMap();
	}
	#endregion
	#region Tutorial
	public void ShowTutorialGuanQia()
	{
		TutorialGQobj.SetActive(true);
	}
	public void HideTutorialGuanqia()
	{
		TutorialGQobj.SetActive(false);
	}

	#endregion
	/// <summary>
	/// Replaces the list with exactly three ids, in star order.
	/// </summary>
	public void SetCurrStarTask(int s1,int s2,int s3 )
	{
		CurrStarTaskId.Clear();
		CurrStarTaskId.Add(s1);
		CurrStarTaskId.Add(s2);
		CurrStarTaskId.Add(s3);
	}

}
