/*
 * Handles the game's server calls for one player. Each public method builds a string dictionary of
 * form fields, passes it with a NetRequestType to Network.getInstance().sendApiRequest, and names
 * a private handler that later receives the ApiResult. Every handler returns early on a transport
 * exception. Otherwise a jsonData "status" of "1" counts as success, and the "info" dictionary
 * goes to a manager such as RankDataMgr, FriendDataMgr, MailDataMgr or NoticeMgr; other outcomes
 * mostly log a numbered error code or show a notice. Identity comes first: Init obtains a user id,
 * its handler calls CreateUser, and createUserHandler sets PlayerDataMgr.UserCreateSuccess, which
 * many requests test before sending. Some requests pair a wait indicator or a hidden UI camera
 * with the handler that clears it, and some handlers chain a follow-up request to refresh a list
 * after a change.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The user id, the creation flag and the first-login flag live in PlayerDataMgr, not in this
/// class. Any other code that changes them changes what these methods send and whether the gated
/// ones send at all.
/// </summary>
public class NetWorkMgr : MonoBehaviour {

    #region --------Singleton------
    
    /// <summary>
    /// Assigned in Awake with no duplicate check, so if more than one instance exists, the last one
    /// to wake is the one other code reaches.
    /// </summary>
    public static NetWorkMgr Instance;
    
    #endregion----------------------
    private bool isSignIn;
    
    /// <summary>
    /// Backing field for the ApiKey property, filled from the PlayerPrefs entry "ApiKey" on first
    /// read.
    /// </summary>
    private string _ApiKey;

    /// <summary>
    /// Overwritten by updatePhoneNumHandler with a text for each outcome of the phone update.
    /// </summary>
    private string simProvince = "归属地";

    private void Awake()
    {
        // Set in Awake so Instance is ready before any Start in the scene runs, including this
        // object's own Start.
        Instance = this;
    }
    // Use this for initialization
	void Start ()
    {
        // The update runs only when PlayerDataMgr exists and IsFirstTimeLogin is exactly "1". That
        // value is the server's isfirstlogin saved by initUserHandler. Null, empty or any other
        // text skips the phone update.
        if (PlayerDataMgr.Instance && !string.IsNullOrEmpty(PlayerDataMgr.Instance.IsFirstTimeLogin) && PlayerDataMgr.Instance.IsFirstTimeLogin == "1")
        {
            UpdatePhoneNum();
        }
	}
    /// <summary>
    /// The getter loads lazily from PlayerPrefs. Because the test is IsNullOrEmpty, an empty stored
    /// value is read again on every get. The setter writes through to PlayerPrefs and calls Save,
    /// so the new value is flushed at once.
    /// </summary>
    private string ApiKey
    {
        get {
            if (string.IsNullOrEmpty(_ApiKey))
            {
                _ApiKey = PlayerPrefs.GetString("ApiKey");
            }
            return _ApiKey; 
        }
        set {
            _ApiKey = value;
            PlayerPrefs.SetString("ApiKey",value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Registers the device with the server. The imei field is a fresh GUID on every call, so two
    /// calls never send the same value. The phone comes from PayMgr. The reply goes to
    /// initUserHandler, which continues into CreateUser.
    /// </summary>
    public void Init()
    {
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"version","1.0.0"},
            {"imei",Guid.NewGuid().ToString()},
            {"phone",PayMgr.Instance.PhoneNumber}
        };
        Network.getInstance().sendApiRequest(NetRequestType.Init, dic, initUserHandler);

    }
    /// <summary>
    /// On a transport exception, the notice is shown only while IsDisplayNetException is true, and
    /// the flag is then cleared. Repeated failures therefore show it once, until other code sets
    /// the flag again. A status other than "1" is dropped without any log.
    /// </summary>
    void initUserHandler(ApiResult result)
    {
        if (result.exception != null)
        {
            if (PlayerDataMgr.Instance.IsDisplayNetException)
            {
                NetNtfMgr.Instance.StopWaitWithNtf("网络连接失败，请检查网络是否连接!");
                PlayerDataMgr.Instance.IsDisplayNetException = false;
            }
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status") && result.jsonData["status"].ToString() == "1")
        {
            // info must be a dictionary holding userid and isfirstlogin; the as cast yields null
            // for any other type.
            var info = result.jsonData["info"] as Dictionary<string, object>;
            PlayerDataMgr.Instance.UserId =info["userid"].ToString();
            PlayerDataMgr.Instance.IsFirstTimeLogin = info["isfirstlogin"].ToString();
            // The account is reported to TalkingDataMgr after UserId is stored, so it sees the new
            // id. HasInit is marked "1" before the chain moves on to CreateUser.
            TalkingDataMgr.Instance.SetAccount();
            PlayerDataMgr.Instance.HasInit = "1";
            CreateUser();
        }
     
        
    }
    public void CreateUser()
    {
        // With no stored id, Init is called and the id is checked again at once. That check passes
        // only if initUserHandler has already stored an id by the time Init returns. Otherwise
        // this call stops, and initUserHandler calls CreateUser again once the id arrives.
        if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserId))
        {
            Init();
            if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserId))
            {
                return;
            }
        }
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId},
            {"username",PlayerDataMgr.Instance.UserName},
            {"icon",PlayerDataMgr.Instance.Icon}
        };
        Debug.LogError("Create User");
        // Sends userid, username and icon as currently held in PlayerDataMgr.
        Network.getInstance().sendApiRequest(NetRequestType.CreateUser, dic, createUserHandler);

    }

    /// <summary>
    /// Error codes 1, 2 and 3 separate a transport failure, a status other than "1", and a reply
    /// without a status key.
    /// </summary>
    void createUserHandler(ApiResult result)
    {
        if (result.exception != null)
        {
            Debug.LogError("错误代码：1");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                var info = result.jsonData["info"] as Dictionary<string, object>;
                //当建立用户成功的时候，才可以上传分数
                PlayerDataMgr.Instance.UserCreateSuccess = "1";
                // Once the creation flag is set, the player's own rank list is the first request
                // that passes the guard; it also shows the wait indicator.
                GetMyRankList();
            }
            else
            {
                Debug.LogError("错误代码：2");
            }
        }
        else
        {
            Debug.LogError("错误代码：3");
        }
    }

    //更新头像
    public void UpdateUserInfo(string Icon)
    {
        // This is the guard shared by the gated requests. An empty UserCreateSuccess triggers
        // CreateUser. The request goes ahead only if the flag is set by the time CreateUser
        // returns; otherwise error code 4 is logged and nothing is sent.
        if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
        {
            CreateUser();
            if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
            {
                Debug.LogError("错误代码：4");
                return;
            }
        }
        // The icon argument replaces the stored PlayerDataMgr.Icon in this request, while the
        // username still comes from PlayerDataMgr.
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        { 
            {"userid",PlayerDataMgr.Instance.UserId},
            {"username",PlayerDataMgr.Instance.UserName},
            {"icon",Icon}
        };
        Network.getInstance().sendApiRequest(NetRequestType.UpdateUserInfo, dic, updateUserInfoHandler);

    }

    /// <summary>
    /// On success, both the personal info panel and the player's own row in the rank list refresh
    /// their icon. The second call needs RankDataMgr.Instance.rankItemMeObj to exist and carry a
    /// RankItem component.
    /// </summary>
    void updateUserInfoHandler(ApiResult result)
    {
        if (result.exception != null)
        {
            Debug.LogError("错误代码：5");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                PersonalInfoDataMgr.Instance.RefreshIconInfo();
                RankDataMgr.Instance.rankItemMeObj.GetComponent<RankItem>().RefreshSelfInfo();
            }
            else
            {
                Debug.LogError("错误代码：6");
            }
        }
        else
        {
            Debug.LogError("错误代码：7");
        }
    }

    /// <summary>
    /// Sends only the user id. The handler does nothing but log, treating status "1" as a finished
    /// VIP purchase; codes 8 to 11 mark the failure points.
    /// </summary>
    public void UpdateVIPInfo()
    {
        if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
        {
            CreateUser();
            if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
            {
                Debug.LogError("错误代码：8");
                return;
            }
        }
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        { 
            {"userid",PlayerDataMgr.Instance.UserId}
        };
        Network.getInstance().sendApiRequest(NetRequestType.UpdateVIPInfo, dic, updateVIPInfoHandler);

    }

    void updateVIPInfoHandler(ApiResult result)
    {
        if (result.exception != null)
        {
            Debug.LogError("错误代码：9");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                Debug.LogError("VIP购买成功！");
            }
            else
            {
                Debug.LogError("错误代码：10");
            }
        }
        else
        {
            Debug.LogError("错误代码：11");
        }
    }

    public void CheckNewInfo()
    {
        if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
        {
            CreateUser();
            if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
            {
                Debug.LogError("错误代码：12");
                return;
            }
        }
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        { 
            {"userid",PlayerDataMgr.Instance.UserId}
        };
        // Asks whether new messages exist; the answer is handed to RankDataMgr.NewsRefresh.
        Network.getInstance().sendApiRequest(NetRequestType.GetNewMsgStatus, dic, checkNewInfoHandler);

    }
    void checkNewInfoHandler(ApiResult result)
    {
        if (result.exception != null)
        {
            Debug.LogError("错误代码：13"+result.exception.Message);
            return;
        }
        // Unlike most handlers, a present status other than "1" is dropped here without a log;
        // only a missing status logs code 14.
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                Dictionary<string, object> info = result.jsonData["info"] as Dictionary<string, object>;
                RankDataMgr.Instance.NewsRefresh(info);
            }
        }
        else
        {
            Debug.LogError("错误代码：14");
        }
    }

    /// <summary>
    /// Picks one of three handlers. UID equal to the own UserId with isOthersInfo false goes to
    /// getMySelfInfoHandler and the personal info panel. Any other UID with false goes to
    /// getUserInfoHandler for friend search results. isOthersInfo true, even for the own id, hides
    /// the camera, shows the wait indicator and goes to the other-player panel.
    /// </summary>
    public void GetUserInfo(string UID, bool isOthersInfo = false)
    {
        if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
        {
            CreateUser();
            if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
            {
                Debug.LogError("错误代码：15");
                return;
            }
        }
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId},
            {"sid",UID}
        };
        if (UID == PlayerDataMgr.Instance.UserId && !isOthersInfo)
        {
            // The UI camera stays off until getMySelfInfoHandler turns it back on.
            UICameraController.Instance.DisactiveUICamera();
            Network.getInstance().sendApiRequest(NetRequestType.GetUserInfo, dic, getMySelfInfoHandler);
        }
        else
        {
            if (!isOthersInfo)
            {
                Network.getInstance().sendApiRequest(NetRequestType.GetUserInfo, dic, getUserInfoHandler);
            }
            else
            {
                UICameraController.Instance.DisactiveUICamera();
                NetNtfMgr.Instance.ShowWait();
                Network.getInstance().sendApiRequest(NetRequestType.GetUserInfo, dic, getOthersInfoHandler);
            }
            
        }
        

    }

    void getMySelfInfoHandler(ApiResult result)
    {
        // The camera is re-enabled before any check, so every outcome restores it, failures
        // included.
        UICameraController.Instance.ActiveUICamera();

        if (result.exception != null)
        {
            Debug.LogError("错误代码：16");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                Dictionary<string, object> info = result.jsonData["info"] as Dictionary<string, object>;
                // The whole info dictionary goes to PersonalInfoDataMgr; this handler reads none
                // of its keys.
                PersonalInfoDataMgr.Instance.LoadPersonalInfoData(info);
            }
            else
            {
                Debug.LogError("错误代码：161");
            }
        }
        else
        {
            Debug.LogError("错误代码：17");
        }
    }

    /// <summary>
    /// No camera or wait indicator was set for this route. Success hands info to FriendDataMgr only
    /// when that manager exists in the scene; otherwise the reply is dropped.
    /// </summary>
    void getUserInfoHandler(ApiResult result)
    {
        if (result.exception != null)
        {
            Debug.LogError("错误代码：18");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                Dictionary<string, object> info = result.jsonData["info"] as Dictionary<string, object>;
                if (FriendDataMgr.Instance)
                {
                    FriendDataMgr.Instance.LoadFindFriendData(info);
                }
            }
            else
            {
                Debug.LogError("错误代码：19");
            }
        }
        else
        {
            Debug.LogError("错误代码：20");
        }
    }

    void getOthersInfoHandler(ApiResult result)
    {
        // The camera is restored first, and every failure path below clears the wait indicator
        // with a notice.
        UICameraController.Instance.ActiveUICamera();

        if (result.exception != null)
        {
            NetNtfMgr.Instance.StopWaitWithNtf("信息获取失败，请检查网络是否连接!");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                // On success the wait is cleared without a notice, and the panel is opened before
                // its data is loaded into it.
                NetNtfMgr.Instance.StopWaitwithOutNtf();
                OthersInfoMgr.Instance.OpenOthersInfoUI();
                Dictionary<string, object> info = result.jsonData["info"] as Dictionary<string, object>;
                if (OthersInfoDataMgr.Instance)
                {
                    OthersInfoDataMgr.Instance.LoadOthersInfoData(info);
                }
            }
            else
            {
                NetNtfMgr.Instance.StopWaitWithNtf("信息获取失败，请检查网络是否连接！");
            }
        }
        else
        {
            NetNtfMgr.Instance.StopWaitWithNtf("信息获取失败，请检查网络是否连接！");
        }
    }

    //更新历史最高分(更新当前分数)
    public void UpdateHightScore(string highScore,string dist,string coinCount,string isVIP,string infectedCount)
    {
        // Same creation guard as the other gated requests, here logging code 231 when the flag is
        // still empty.
        if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
        {
            CreateUser();
            if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
            {
                Debug.LogError("错误代码：231");
                return;
            }
        }
        // All five score values arrive as strings and are sent unchanged next to the user id; no
        // format check happens in this method.
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId},
            {"score",highScore},
            {"dist",dist},
            {"coin",coinCount},
            {"isvip",isVIP},
            {"infected",infectedCount}
        };
        Network.getInstance().sendApiRequest(NetRequestType.UpdateHighScore, dic, updateHightScoreHandler);

    }

    void updateHightScoreHandler(ApiResult result)
    {
        if (result.exception != null)
        {
            Debug.LogError("错误代码：24");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            // The wait indicator is cleared only when the reply carries a status. A transport
            // exception or a missing status leaves it as it was.
            NetNtfMgr.Instance.StopWaitwithOutNtf();
            if (result.jsonData["status"].ToString() == "1")
            {
                Debug.LogError("结算成功！");
            }
            else
            {
                Debug.LogError("结算失败！！！！！！！！！！！！！！！！！！！！！");
            }
        }
        else
        {
            Debug.LogError("错误代码：25");
        }
    }

    public void GetWorldRankList()
    {
        if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
        {
            CreateUser();
            if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
            {
                Debug.LogError("错误代码：26");
                return;
            }
        }
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId}
        };
        Network.getInstance().sendApiRequest(NetRequestType.GetWorldRankList, dic, getWorldRankListHandler);
        // The wait indicator is shown after the request is handed to Network. The handler clears
        // it as its first step, so any outcome hides it.
        NetNtfMgr.Instance.ShowWait();
    }

    void getWorldRankListHandler(ApiResult result)
    {
        NetNtfMgr.Instance.StopWaitwithOutNtf();
        if (result.exception != null)
        {
            Debug.LogError("错误代码：27");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                Dictionary<string, object> info = result.jsonData["info"] as Dictionary<string, object>;
                if (RankDataMgr.Instance)
                {
                    // The three rank handlers share this loader and differ only in RankType:
                    // WorldRank here, then MyRank and FriendRank below. Each loads only when
                    // RankDataMgr exists.
                    RankDataMgr.Instance.LoadRankData(RankType.WorldRank, info, true);
                }
            }
            else
            {
                Debug.LogError("错误代码：271");
            }
        }
        else
        {
            Debug.LogError("错误代码：28");
        }
    }

    /// <summary>
    /// Besides direct calls, this runs automatically after createUserHandler succeeds.
    /// </summary>
    public void GetMyRankList()
    {
        if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
        {
            CreateUser();
            if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
            {
                Debug.LogError("错误代码：29");
                return;
            }
        }
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId}
        };
        Network.getInstance().sendApiRequest(NetRequestType.GetMyRankList, dic, getMyRankListHandler);
        NetNtfMgr.Instance.ShowWait();
    }

    void getMyRankListHandler(ApiResult result)
    {
        NetNtfMgr.Instance.StopWaitwithOutNtf();
        if (result.exception != null)
        {
            Debug.LogError("错误代码：30"+result.exception.Message);
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                Dictionary<string, object> info = result.jsonData["info"] as Dictionary<string, object>;
                if (RankDataMgr.Instance)
                {
                    RankDataMgr.Instance.LoadRankData(RankType.MyRank, info, true);
                }
            }
            else
            {
                Debug.LogError("错误代码：301");
            }
        }
        else
        {
            Debug.LogError("错误代码：31");
        }
    }

    /// <summary>
    /// Same shape as the world and own rank requests, for the friend ranking; guard failure logs
    /// code 32.
    /// </summary>
    public void GetFriendRankList()
    {
        if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
        {
            CreateUser();
            if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
            {
                Debug.LogError("错误代码：32");
                return;
            }
        }
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId}
        };
        Network.getInstance().sendApiRequest(NetRequestType.GetFriendRankList, dic, getFriendRankListHandler);
        NetNtfMgr.Instance.ShowWait();
    }

    void getFriendRankListHandler(ApiResult result)
    {
        NetNtfMgr.Instance.StopWaitwithOutNtf();
        if (result.exception != null)
        {
            Debug.LogError("错误代码：33");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                Dictionary<string, object> info = result.jsonData["info"] as Dictionary<string, object>;
                if (RankDataMgr.Instance)
                {
                    RankDataMgr.Instance.LoadRankData(RankType.FriendRank, info, true);
                }
            }
            else
            {
                Debug.LogError("错误代码：331");
            }
        }
        else
        {
            Debug.LogError("错误代码：34");
        }
    }

    /// <summary>
    /// Has no creation guard and sends whatever UserId holds, even an empty value, with the friend
    /// id.
    /// </summary>
    public void SendHP(string FID)
    {
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId},
            {"fid",FID},
        };
        Network.getInstance().sendApiRequest(NetRequestType.SendHP, dic, sendHPHandler);
    }

    void sendHPHandler(ApiResult result)
    {
        if (result.exception != null)
        {
            Debug.LogError("错误代码：35");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                Dictionary<string, object> info = result.jsonData["info"] as Dictionary<string, object>;
                if (RankDataMgr.Instance)
                {
                    // On success the heart count is updated from info, and then the friend ranking
                    // is fetched again to show the change. Both happen only when RankDataMgr
                    // exists.
                    RankDataMgr.Instance.RefreshSendHeartCount(info);
                    GetFriendRankList();
                }
            }
            else
            {
                Debug.LogError("错误代码：36");
            }
        }
        else
        {
            Debug.LogError("错误代码：37");
        }
    }

    public void GetFriendList()
    {
        Debug.LogError("Get Friend Msg --------------------------");
        // Guarded like the rank requests, with code 38 when the creation flag is still empty.
        if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
        {
            CreateUser();
            if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
            {
                Debug.LogError("错误代码：38");
                return;
            }
        }
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId}
        };
        Network.getInstance().sendApiRequest(NetRequestType.GetFriendList, dic, getFriendListHandler);
        NetNtfMgr.Instance.ShowWait();
    }

    void getFriendListHandler(ApiResult result)
    {
        NetNtfMgr.Instance.StopWaitwithOutNtf();
        if (result.exception != null)
        {
            Debug.LogError("错误代码：39");
            return;
        }
        // A null jsonData is reported as code 40 and returns here. The combined test below can
        // therefore fail only for a missing status key, which logs code 42.
        if (result.jsonData == null)
        {
            Debug.LogError("错误代码：40");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                Dictionary<string, object> info = result.jsonData["info"] as Dictionary<string, object>;
                if (FriendDataMgr.Instance)
                {
                    // The full friend list replaces what FriendDataMgr shows; the true flag is
                    // passed as given to LoadFriendListData.
                    FriendDataMgr.Instance.LoadFriendListData(info, true);
                }
            }
            else
            {
                Debug.LogError("错误代码：41");
            }
        }
        else
        {
            Debug.LogError("错误代码：42");
        }
    }

    public void GetRecommendFriendsList()
    {
        if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
        {
            CreateUser();
            if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
            {
                Debug.LogError("错误代码：53");
                return;
            }
        }
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId}
        };
        // Fetches suggested friends; this is also the list refreshed after AddFriend succeeds.
        Network.getInstance().sendApiRequest(NetRequestType.GetRecommendFriendsList, dic, getRecommendFriendsListHandler);
        NetNtfMgr.Instance.ShowWait();
    }

    void getRecommendFriendsListHandler(ApiResult result)
    {
        NetNtfMgr.Instance.StopWaitwithOutNtf();
        if (result.exception != null)
        {
            Debug.LogError("错误代码：54");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                Dictionary<string, object> info = result.jsonData["info"] as Dictionary<string, object>;
                if (FriendDataMgr.Instance)
                {
                    FriendDataMgr.Instance.LoadSystemRecomondFriendData(info, true);
                }
            }
            else
            {
                Debug.LogError("错误代码：55");
            }
        }
        else
        {
            Debug.LogError("错误代码：56");
        }
    }

    public void GetRequestFriendsList()
    {
        if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
        {
            CreateUser();
            if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
            {
                Debug.LogError("错误代码：57");
                return;
            }
        }
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId}
        };
        Network.getInstance().sendApiRequest(NetRequestType.GetRequestFriendsList, dic, getRequestFriendsListHandler);
        NetNtfMgr.Instance.ShowWait();
    }

    void getRequestFriendsListHandler(ApiResult result)
    {
        NetNtfMgr.Instance.StopWaitwithOutNtf();
        if (result.exception != null)
        {
            Debug.LogError("错误代码：58");
            return;
        }
        // As in the friend list handler, a null reply logs its own code, 59, apart from a missing
        // status, 61.
        if (result.jsonData == null)
        {
            Debug.LogError("错误代码：59");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                Dictionary<string, object> info = result.jsonData["info"] as Dictionary<string, object>;
                if (FriendDataMgr.Instance)
                {
                    // The pending friend requests go to LoadWaitReviveFriendData, the list that
                    // MakeFriend and IgnoreFriendRequest refresh afterwards.
                    FriendDataMgr.Instance.LoadWaitReviveFriendData(info, true);
                }
            }
            else
            {
                Debug.LogError("错误代码：60");
            }
        }
        else
        {
            Debug.LogError("错误代码：61");
        }
    }

    /// <summary>
    /// Not guarded by the creation flag; sends the current UserId with the friend id as given.
    /// </summary>
    public void AddFriend(string FID)
    {
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId},
            {"fid",FID}
        };
        Network.getInstance().sendApiRequest(NetRequestType.AddFriend, dic, addFriendHandler);
    }

    void addFriendHandler(ApiResult result)
    {
        if (result.exception != null)
        {
            Debug.LogError("错误代码：62");
            return;
        }
        if (result.jsonData == null)
        {
            Debug.LogError("错误代码：63");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                Dictionary<string, object> info = result.jsonData["info"] as Dictionary<string, object>;
                // A successful add re-fetches the recommended list, which shows its own wait
                // indicator until its handler runs.
                GetRecommendFriendsList();
            }
            else
            {
                Debug.LogError("错误代码：64");
            }
        }
        else
        {
            Debug.LogError("错误代码：65");
        }
    }

    public void DeleteFriend(string FID)
    {
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId},
            {"fid",FID}
        };
        Network.getInstance().sendApiRequest(NetRequestType.DeleteFriend, dic, deleteFriendHandler);
    }

    void deleteFriendHandler(ApiResult result)
    {
        if (result.exception != null)
        {
            Debug.LogError("错误代码：66");
            return;
        }
        if (result.jsonData == null)
        {
            Debug.LogError("错误代码：67");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                // Clears any wait indicator, then re-fetches the friend list, which shows a new
                // one until getFriendListHandler returns.
                NetNtfMgr.Instance.StopWaitwithOutNtf();
                GetFriendList();
            }
            else
            {
                Debug.LogError("错误代码：68");
            }
        }
        else
        {
            Debug.LogError("错误代码：69");
        }
    }

    public void MakeFriend(string FID)
    {
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId},
            {"fid",FID}
        };
        // Accepts a friend request. On success the pending request list is fetched again so the
        // accepted entry drops out.
        Network.getInstance().sendApiRequest(NetRequestType.MakeFriend, dic, makeFriendHandler);
    }

    void makeFriendHandler(ApiResult result)
    {
        if (result.exception != null)
        {
            Debug.LogError("错误代码：70");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                NetNtfMgr.Instance.StopWaitwithOutNtf();
                GetRequestFriendsList();
            }
            else
            {
                Debug.LogError("错误代码：71");
            }
        }
        else
        {
            Debug.LogError("错误代码：72");
        }
    }

    public void IgnoreFriendRequest(string FID)
    {
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId},
            {"fid",FID}
        };
        // Declines a friend request. The success path matches makeFriendHandler and refreshes the
        // pending list the same way.
        Network.getInstance().sendApiRequest(NetRequestType.IgnoreFriendRequest, dic, ignoreFriendRequestHandler);
    }

    void ignoreFriendRequestHandler(ApiResult result)
    {
        if (result.exception != null)
        {
            Debug.LogError("错误代码：73");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                NetNtfMgr.Instance.StopWaitwithOutNtf();
                GetRequestFriendsList();
            }
            else
            {
                Debug.LogError("错误代码：74");
            }
        }
        else
        {
            Debug.LogError("错误代码：75");
        }
    }

    public void GetSystemMail()
    {
        Debug.LogError("Get Sys Mail ------------------------");
        if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
        {
            CreateUser();
            if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
            {
                Debug.LogError("错误代码：76");
                return;
            }
        }
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId}
        };

        Debug.LogError("Get Sys Mail --------2222----------------");
        // The wait indicator follows the request, and getSystemMailHandler clears it before
        // anything else.
        Network.getInstance().sendApiRequest(NetRequestType.GetSystemMail, dic, getSystemMailHandler);
        NetNtfMgr.Instance.ShowWait();
    }

    void getSystemMailHandler(ApiResult result)
    {
        NetNtfMgr.Instance.StopWaitwithOutNtf();
        Debug.LogError("Sys --------------------Mail Hander");

        if (result.exception != null)
        {
            Debug.LogError("错误代码：77");            
            return;
        }

        Debug.LogError("Sys ---------222222-----------Mail Hander");

        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            
            Debug.LogError("Sys --------23333333------------Mail Hander");

            if (result.jsonData["status"].ToString() == "1")
            {
                Debug.LogError("Sys --------23333333-444444444444444-----------Mail Hander");

                Dictionary<string, object> info = result.jsonData["info"] as Dictionary<string, object>;
                Debug.LogError("Sys Json data =====================---------------------------");
                // Each key and value of info is written to the log before MailDataMgr loads the
                // data as system mail.
                foreach (var item in info)
                {
                    Debug.LogError("Key= " + item.Key.ToString() + "||Value=  " + item.Value.ToString());
                }
                Debug.LogError("Sys Json data =====================---------------------------");

                MailDataMgr.Instance.LoadMailNetData(MailType.SystemMailType, info, true);
            }
            else
            {
                Debug.LogError("错误代码：771");
            }
        }
        else
        {
            Debug.LogError("错误代码：78");
        }
    }

    public void GetMyMail()
    {
        if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
        {
            CreateUser();
            if (string.IsNullOrEmpty(PlayerDataMgr.Instance.UserCreateSuccess))
            {
                Debug.LogError("错误代码：79");
                return;
            }
        }
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId}
        };
        // Same path as system mail but loaded as MailType.MyMailType; GetHP also triggers it after
        // a successful claim.
        Network.getInstance().sendApiRequest(NetRequestType.GetMyMail, dic, getMyMailHandler);
        NetNtfMgr.Instance.ShowWait();
    }

    void getMyMailHandler(ApiResult result)
    {
        NetNtfMgr.Instance.StopWaitwithOutNtf();
        if (result.exception != null)
        {
            Debug.LogError("错误代码：791");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                Dictionary<string, object> info = result.jsonData["info"] as Dictionary<string, object>;
                MailDataMgr.Instance.LoadMailNetData(MailType.MyMailType, info, true);
            }
            else
            {
                Debug.LogError("错误代码：792");
            }
        }
        else
        {
            Debug.LogError("错误代码：793");
        }
    }

    /// <summary>
    /// Not guarded by the creation flag. On success the own mail list is fetched again through
    /// GetMyMail, which does run the guard.
    /// </summary>
    public void GetHP(string FID)
    {
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId},
            {"fid",FID}
        };
        Network.getInstance().sendApiRequest(NetRequestType.GetHP, dic, getHPHandler);
    }

    void getHPHandler(ApiResult result)
    {
        if (result.exception != null)
        {
            Debug.LogError("错误代码：794");
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                GetMyMail();
            }
            else
            {
                Debug.LogError("接受体力失败！");
            }
        }
        else
        {
            Debug.LogError("错误代码：795");
        }
    }

    //加载游戏UI样式（正式版和非正式版）
    public void GetUIStyle()
    {
        // The request carries no fields. The handler sets PlayerDataMgr.IsNormalUIStyle from the
        // reply.
        Dictionary<string, string> dic = new Dictionary<string, string>();

        Network.getInstance().sendApiRequest(NetRequestType.GetUIStyle, dic, getUIStyleHandler);
    }

    void getUIStyleHandler(ApiResult apiResult)
    {
        if (apiResult.exception != null)
        {
            Debug.LogError("错误代码：796"+apiResult.exception.Message);
            return;
        }
        if (apiResult.jsonData != null && apiResult.jsonData.ContainsKey("status"))
        {
            if (apiResult.jsonData["status"].ToString() == "1")
            {
                NetNtfMgr.Instance.StopWaitwithOutNtf();
                Dictionary<string, object> dic = apiResult.jsonData["info"] as Dictionary<string, object>;
                // uistyle "0" sets IsNormalUIStyle true, and any other value, for example "1",
                // sets it false. Every failure path leaves the flag unchanged.
                if (dic["uistyle"].ToString() == "0")
                {
                    PlayerDataMgr.Instance.IsNormalUIStyle = true;
                    Debug.LogError("正式版！");
                }
                else
                {
                    PlayerDataMgr.Instance.IsNormalUIStyle = false;
                }
            }
            else
            {
                Debug.LogError("错误代码：797");
            }
        }
        else
        {
            Debug.LogError("错误代码：798");
        }
    }

    public void SignIn()
    {

        // Does nothing unless HasCreateUser is exactly "1".
        if (PlayerDataMgr.Instance.HasCreateUser == "1")
        {
            TalkingDataMgr.Instance.SetAccount();
            // While the tutorial is active, it starts the tutorial and returns before any request.
            // The sign-in request is then not sent on this call, and the camera is not hidden.
            if (TutorialMgr.Instance.IsTutorial)
            {
                TutorialMgr.Instance.StartTutorial();

                return;
            }
            // The camera stays hidden until signInHandler turns it back on as its first step.
            UICameraController.Instance.DisactiveUICamera();
            Dictionary<string, string> dic = null;
            dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId}
        };
            Network.getInstance().sendApiRequest(NetRequestType.SignIn, dic, signInHandler);
        }

    }
    void signInHandler(ApiResult apiResult)
    {
        UICameraController.Instance.ActiveUICamera();
        // A transport failure and a null jsonData both show a notice and then fall through to the
        // announcement request.
        if (apiResult.exception != null)
        {
            Debug.LogError("错误代码：800");
            NetNtfMgr.Instance.StopWaitWithNtf("网络连接失败,请检查网络！");      
            GetNotice();
            return;
        }
        if (apiResult.jsonData == null)
        {
            Debug.LogError("错误代码：801");
            NetNtfMgr.Instance.StopWaitWithNtf("网络连接失败,请检查网络！");
            GetNotice();
            return;
        }
        if (apiResult.jsonData != null && apiResult.jsonData.ContainsKey("status"))
        {
            // DisplayGift is cleared on success. The reward panel opens only when
            // LoginRewardEveryDayMgr exists and sign_num, which must parse as an integer, is above
            // 0. For example, "3" sets HaveLoginDays to 3, hides the camera again, opens the panel
            // and grants a free lottery. "0" opens nothing and does not fetch the announcement.
            if (apiResult.jsonData["status"].ToString() == "1")
            {
                PlayerDataMgr.Instance.DisplayGift = false;
                Dictionary<string, object> dic = apiResult.jsonData["info"] as Dictionary<string, object>;
                if (LoginRewardEveryDayMgr.Instance)
                {
                    int index = int.Parse(dic["sign_num"].ToString());

                    if (index > 0)
                    {
                        UICameraController.Instance.DisactiveUICamera();
                        LoginRewardEveryDayMgr.Instance.HaveLoginDays = int.Parse(dic["sign_num"].ToString());
                        LoginRewardEveryDayMgr.Instance.OpenLoginRewardEveryDayUI();
                        PlayerDataMgr.Instance.IsFreeLottery = true;
                    }

                }


            }
            else
            {
                // Any present status other than "1" moves straight on to the announcement request.
                GetNotice();
            }
        }
        else
        {
            // A reply without status only logs code 803, with no notice and no announcement
            // request.
            Debug.LogError("错误代码：803");
        }
    }

    public void GetNotice()
    {

        // The camera is hidden and the wait indicator shown around the request; getNoticeHandler
        // restores both before it looks at the reply.
        UICameraController.Instance.DisactiveUICamera();
        Dictionary<string, string> dic = new Dictionary<string, string>();

        Network.getInstance().sendApiRequest(NetRequestType.Announcement, dic, getNoticeHandler);
        NetNtfMgr.Instance.ShowWait();

    }
    void getNoticeHandler(ApiResult result)
    {
        NetNtfMgr.Instance.StopWaitwithOutNtf();
        UICameraController.Instance.ActiveUICamera();

        if (result.exception != null)
        {
            // On a transport failure, IsLoadLocalNotice decides the branch. If it is set, the flag
            // is simply cleared. If not, the random gift panel opens with false. Either way the
            // notice follows.
            if (PlayerDataMgr.Instance.IsLoadLocalNotice)
            {
                PlayerDataMgr.Instance.IsLoadLocalNotice = false;
            }
            else
            {
                Gift.Instance.OpenRandomGiftUI(false);
            }



            NetNtfMgr.Instance.StopWaitWithNtf("网络连接失败，请检查网络是否连接！");



            return;
        }

        if (result.jsonData != null && result.jsonData.ContainsKey("status"))
        {
            if (result.jsonData["status"].ToString() == "1")
            {
                NetNtfMgr.Instance.StopWaitwithOutNtf();
                Dictionary<string, object> dic = result.jsonData["info"] as Dictionary<string, object>;
                // The notice data is loaded before a panel opens. When IsLoadLocalNotice is set,
                // OpenNoticeUIThree is used and the flag cleared; otherwise OpenNoticeUI is used.
                NoticeMgr.Instance.LoadNoticeData(dic, true);

                if (PlayerDataMgr.Instance.IsLoadLocalNotice)
                {
                    NoticeMgr.Instance.OpenNoticeUIThree();
                    PlayerDataMgr.Instance.IsLoadLocalNotice = false;
                }
                else
                {
                    NoticeMgr.Instance.OpenNoticeUI();
                }
            }
            else
            {


                // A status other than "1" takes the same flag-or-gift branch as a transport
                // failure. It then logs info's errmsg, which must be present, and shows a notice.
                if (PlayerDataMgr.Instance.IsLoadLocalNotice)
                {
                    PlayerDataMgr.Instance.IsLoadLocalNotice = false;
                }
                else
                {
                    Gift.Instance.OpenRandomGiftUI(false);
                }

                Dictionary<string, object> dic = result.jsonData["info"] as Dictionary<string, object>;



                string nNumSubContent = dic["errmsg"].ToString();
                Debug.LogError(nNumSubContent);

                NetNtfMgr.Instance.StopWaitWithNtf("糟糕,网络异常,请稍后再试！");


            }
        }
        else
        {
            // A reply without status shows only the notice; neither the flag nor the gift panel is
            // touched.
            NetNtfMgr.Instance.StopWaitWithNtf("网络连接失败，请检查网络是否连接！");
        }
    }

    /// <summary>
    /// Not guarded by the creation flag. It sends whatever UserId and PayMgr phone number are
    /// current, and Start calls it on a first login.
    /// </summary>
    public void UpdatePhoneNum()
    {
        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>()
        {
            {"userid",PlayerDataMgr.Instance.UserId},
            {"phone",PayMgr.Instance.PhoneNumber},
        };
        Network.getInstance().sendApiRequest(NetRequestType.UpdatePhoneNum, dic, updatePhoneNumHandler);
    }

    void updatePhoneNumHandler(ApiResult result)
    {
        // Each outcome writes its own text to simProvince. The exception path returns right away,
        // while the other three paths go on to the assignment at the end of the method.
        if (result.exception != null)
        {
            simProvince = "有异常更新失败";
            return;
        }
        if (result.jsonData != null && result.jsonData.ContainsKey("status") )
        {
            if (result.jsonData["status"].ToString()=="1")
            {
                simProvince = "更新成功";
            }
            else
            {
                simProvince = "有Status但更新失败";
            }
        }
        else
        {
            simProvince = "无Status更新失败";
        }
         simProvince="哈哈哈";
    }

     
}
