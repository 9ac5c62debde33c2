/*
 * Starts Umeng analytics in Start with the stored key and a channel id, enables its logging, then
 * records one ActiveGame event.
 */
using UnityEngine;

public class UMengMgr : MonoBehaviour {

	public static UMengMgr Instance;

	string Key = "YOUR_UMENG_APP_KEY";

	void Awake()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		Umeng.Analytics.StartWithAppKeyAndChannelId(Key, "Dangle");
		Umeng.Analytics.SetLogEnabled(true);   
		LogInevt();
	}
	
	public void LogInevt () {

		Umeng.Analytics.Event ("ActiveGame");


	}
}
