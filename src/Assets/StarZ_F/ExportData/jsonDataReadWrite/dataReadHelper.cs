/*
 * Writes JSON strings to the local cache files whose paths DataRead builds. Each public coroutine
 * waits waitTime seconds, then replaces one file with the text as UTF-8. Callers must run these as
 * coroutines, and DataRead.Awake must have set the static paths first.
 */
using UnityEngine;
using System.IO;
using System.Text;
using IxvatecMiniJSON;
using System.Collections.Generic;
using System.Collections;

public class DataWrite : MonoBehaviour
{
	private static DataWrite instance;	
	private static readonly object instanceLock = new object();

	/// <summary>
	/// Delay in seconds before each write, so a write lands 0.5 s after its coroutine starts.
	/// </summary>
	private float waitTime = .5f;
	/// <summary>
	/// On first access, creates a GameObject named DataWrite and adds this component to it. The
	/// second null check under the lock keeps racing callers from creating two.
	/// </summary>
	public static DataWrite Instance
	{
		get
		{
			if(instance == null)
			{
				lock(instanceLock)	
				{
					if(instance == null)
					{
						GameObject obj = new GameObject("DataWrite");
						instance = NGUITools.AddMissingComponent<DataWrite>(obj);
					}
				}
			}
			return instance;
		}
	}


	public IEnumerator LoadMyRankDataToLocal(string json)
	{
		yield return new  WaitForSeconds(waitTime);
		loadDataToLocal(json, DataRead.UrlMyRank);
	}


	public IEnumerator LoadPeakednessRankDataToLocal(string json)
	{
		yield return new WaitForSeconds(waitTime);
		loadDataToLocal(json, DataRead.UrlPeakednessRank);
	} 


	public IEnumerator LoadFriendRankDataToLocal(string json)
	{
        yield return new WaitForSeconds(waitTime);
		loadDataToLocal(json, DataRead.UrlFriendRank);
	} 


	public IEnumerator LoadFriendListDataToLocal(string json)
	{
        yield return new WaitForSeconds(waitTime);
		loadDataToLocal (json, DataRead.UrlFriendList);
	}


	public IEnumerator LoadRecommendFriendsListDataToLocal(string json)
	{
		yield return new WaitForSeconds(waitTime);
		loadDataToLocal (json, DataRead.UrlRecommendFriendsList);
	}


	public IEnumerator LoadRequestFriendsListToLocal(string json)
	{
        yield return new WaitForSeconds(waitTime);
		loadDataToLocal (json, DataRead.UrlRequestFriendsList);
	} 


	public IEnumerator LoadSystemMailDataToLocal(string json)
	{
        yield return new WaitForSeconds(waitTime);
		loadDataToLocal (json,DataRead.UrlSystemMail);
	}


	public IEnumerator LoadMyMailDataToLocal(string json)
	{
        yield return new WaitForSeconds(waitTime);
		loadDataToLocal (json,DataRead.UrlMyMail);
	}

    public IEnumerator LoadNoticeToLocal(string json)
    {
        yield return new WaitForSeconds(waitTime);
        loadDataToLocal(json, DataRead.UrlNotice);
    }

	/// <summary>
	/// Each cache type has its own path, so writes of different types never touch the same file.
	/// </summary>
	private  void loadDataToLocal(string json,string path)
	{
		// FileMode.Create truncates an existing file, so each write replaces the whole cache
		// instead of appending.
		using (FileStream fs = new FileStream (path,FileMode.Create))
		{
			// GetBytes adds no byte-order mark, and DataRead reads the file back as UTF-8.
			byte[] data = Encoding.UTF8.GetBytes (json);
			fs.Write (data, 0, data.Length);
			fs.Flush ();
			fs.Close ();
		}
	}

}
