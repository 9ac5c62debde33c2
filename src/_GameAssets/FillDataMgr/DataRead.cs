/*
 * Loads one cached JSON file per component, chosen by its ReadItemType, and passes the parsed
 * object to the rank, friend or notice manager. Awake picks the cache folder by platform, fills
 * every static file path and picks this component's path. OnEnable then reads the file each time
 * the component is enabled. DataWrite writes to the same static paths.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;
using IxvatecMiniJSON;

/// <summary>
/// Read item type.
/// </summary>
public enum ReadItemType
{
	/// <summary>
	/// Each value maps to one cache path in Awake and to one loader in OnEnable.
	/// </summary>
	MyRank,
	PeakednessRank,
	FriendRank,
	FriendList,
	RecommendFriendsList,
	RequestFriendsList,
	SystemMail,
	MyMail,
    Notice
}


/// <summary>
/// Data read.
/// </summary>
public class DataRead : MonoBehaviour
{
	[SerializeField]
	private ReadItemType type;

	private string path;
	private string fileName;
	private string url;
	[HideInInspector]
	public StreamReader SR;

	/// <summary>
	/// Shared by every DataRead and by DataWrite; every Awake rewrites them with the same values
	/// for its platform.
	/// </summary>
	public static string UrlMyRank = null;
	public static string UrlPeakednessRank;
	public static string UrlFriendRank;
	public static string UrlFriendList;
	public static string UrlRecommendFriendsList;
	public static string UrlRequestFriendsList;
	public static string UrlSystemMail;
	public static string UrlMyMail;
    public static string UrlNotice;

    private void initUrl(string path)
    {
        // Joined with "//", so a folder F gives F//MyRank.txt.
        UrlMyRank = path + "//MyRank.txt";
        UrlPeakednessRank = path + "//PeakednessRank.txt";
        UrlFriendRank = path + "//FriendRank.txt";
        UrlFriendList = path + "//FriendList.txt";
        UrlRecommendFriendsList = path + "//RecommendFriendsList.txt";
        UrlRequestFriendsList = path + "//RequestFriendsList.txt";
        UrlSystemMail = path + "//SystemMail.txt";
        UrlMyMail = path + "//MyMail.txt";
        UrlNotice = path + "//Notice.txt";
    }

    void Awake ()
	{
        // Android uses the persistent data folder; the Windows player and editor use a
        // JsonDataCache folder under the data path.
        if (Application.platform == RuntimePlatform.Android)
        {
            path = Application.persistentDataPath;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform==RuntimePlatform.WindowsEditor)
        {
            path = Application.dataPath + "//JsonDataCache";
        }
		initUrl (path);
		switch (type)
		{
		case ReadItemType.MyRank:
			url = UrlMyRank;
			break;
		case ReadItemType.PeakednessRank:
			url=UrlPeakednessRank;
			break;
		case ReadItemType.FriendRank:
			url=UrlFriendRank;
			break;
		case ReadItemType.FriendList:
			url=UrlFriendList;
			break;
		case ReadItemType.RecommendFriendsList:
			url=UrlRecommendFriendsList;
			break;
		case ReadItemType.RequestFriendsList:
			url=UrlRequestFriendsList;
			break;
		case ReadItemType.SystemMail:
			url=UrlSystemMail;
			break;
		case ReadItemType.MyMail:
			url=UrlMyMail;
			break;
        case ReadItemType.Notice:
                url=UrlNotice;
                break;    
        }
	}

	void OnEnable ()
	{
		string MessageJson = null;
		// A missing file is created empty so the reader below can open it; an empty file then
		// skips parsing.
		if (!File.Exists (url))
		{
			FileInfo fi = new FileInfo (url);
			StreamWriter sw = fi.CreateText ();
			sw.Close ();
		}

		// The file is read whole on each enable, so data DataWrite has written since the last
		// enable is picked up.
		SR = new StreamReader (url,Encoding.UTF8);
		MessageJson = SR.ReadToEnd ();
		if(!(string.IsNullOrEmpty (MessageJson)))
		{
			// jsondata is null when the top-level JSON value isn't an object, and that null is
			// passed on as is.
			Dictionary<string,object> jsondata = Json.Deserialize (MessageJson) as Dictionary<string,object>;
			switch (type)
			{
			case ReadItemType.MyRank:
				// Each manager is called only when its instance exists, with false as the last
				// argument in every call.
				if (RankDataMgr.Instance)
				{
                    RankDataMgr.Instance.LoadRankData(RankType.MyRank, jsondata, false);
				}
				break;
			// PeakednessRank files feed RankType.WorldRank.
			case ReadItemType.PeakednessRank:
				if (RankDataMgr.Instance)
                {
                    RankDataMgr.Instance.LoadRankData(RankType.WorldRank, jsondata, false);
				}
				break;
			case ReadItemType.FriendRank:
				if (RankDataMgr.Instance)
				{
                    RankDataMgr.Instance.LoadRankData(RankType.FriendRank, jsondata, false);
				}
				break;
			case ReadItemType.FriendList:
				if (FriendDataMgr.Instance)
				{
					FriendDataMgr.Instance.LoadFriendListData (jsondata, false);
				}
				break;
			case ReadItemType.RecommendFriendsList:
				if (FriendDataMgr.Instance)
				{
					FriendDataMgr.Instance.LoadSystemRecomondFriendData (jsondata, false);
				}
				break;
			case ReadItemType.RequestFriendsList:
				if (FriendDataMgr.Instance)
				{
					FriendDataMgr.Instance.LoadWaitReviveFriendData (jsondata, false);
				}
				break;
			case ReadItemType.SystemMail:
				if (MailDataMgr.Instance)
				{
				}
				break;
			case ReadItemType.MyMail:
				if (MailDataMgr.Instance)
				{
				}
				break;
            case ReadItemType.Notice:
                if (NoticeMgr.Instance)
                {
                        //获取数据
                    NoticeMgr.Instance.LoadNoticeData(jsondata, false);
                }
                break;    
                default:
                     break;
            }
		}
		// The reader closes only after dispatch, so the file stays open while the managers handle
		// the data.
		SR.Close ();
	}
}
