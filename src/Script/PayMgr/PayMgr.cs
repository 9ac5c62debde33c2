/*
 * Chooses the carrier billing channel, loads that channel's pay codes and routes purchase requests
 * to it. Awake fixes SDKType to SanWang. Start then either loads the AYX codes or asks the Android
 * activity for SIM info. SetSIMInfo reads a status digit, picks the concrete channel, loads its
 * codes into that manager's PayCodeDic, and records whether a SIM and a phone number were found.
 * StartPay has to come after SetSIMInfo, because no case matches while SDKType is still SanWang
 * and the request is dropped.
 */
using UnityEngine;
using GIFT;
using System.Collections.Generic;
using KyleMiniJSON;

//付费管理
public class PayMgr : MonoBehaviour
{

	public static PayMgr Instance;
    [HideInInspector]
    public bool IsHaveSIM = false;//是否有SIM卡
    [HideInInspector]
    public SIMType SimType = SIMType.Default;//SIM卡类型	
    [HideInInspector]
    public string PhoneNumber = string.Empty;//电话号码

    [HideInInspector]
    public BillSDKType SDKType;

    ProductNameType productNameType = ProductNameType.Default;

    [HideInInspector]
    public string ChannelName = "移动基地";

	void Awake()
	{
		Instance = this;

        // Assigned unconditionally, so the switch below always takes the SanWang case; this line
        // is where another channel is chosen.
        SDKType = BillSDKType.SanWang;

        switch (SDKType)
        {
            case BillSDKType.NoSDK:
                break;
            case BillSDKType.YDMM:
                ChannelName = "移动MM";
                break;
            case BillSDKType.LTW:
                ChannelName = "联通沃";
                break;
            case BillSDKType.AYX:
                ChannelName = "爱游戏";
                break;
            case BillSDKType.YDJD:
                ChannelName = "移动基地";
                break;
            case BillSDKType.SanWang:
                ChannelName = "LTLXLSD";
                break;
            default:
                break;
        }
	}

    private void Start()
    {
        // AYX loads its codes at once with no SIM query; every other type goes through GetSIMInfo.
        if (SDKType == BillSDKType.AYX)
        {
            loadPayCodeJsonData(SDKType);
        }
        else
        {
            GetSIMInfo(SDKType);
        }
    }

	
	//获取SIM卡信息
    public void GetSIMInfo(BillSDKType type)
    {
        // A fixed channel loads its pay codes now; SanWang waits until SetSIMInfo knows the
        // carrier.
        if (type != BillSDKType.SanWang)
        {
            loadPayCodeJsonData(type);
        }

        // Every case except NoSDK makes the same GetSIMInfo call on the current Android activity.
        switch (type)
        {
            case BillSDKType.LTW:
                {
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            jo.Call("GetSIMInfo");
                        }
                    }
                }
                break;

            case BillSDKType.NoSDK:
                break;

            case BillSDKType.YDMM:
                {
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            jo.Call("GetSIMInfo");
                        }
                    }
                }

                break;

            case BillSDKType.AYX:
                {
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            jo.Call("GetSIMInfo");
                        }
                    }
                }
                break;


            case BillSDKType.YDJD:
                {
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            jo.Call("GetSIMInfo");
                        }
                    }
                }

                break;

            case BillSDKType.SanWang:
                {
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            jo.Call("GetSIMInfo");
                        }
                    }
                }

                break;
        }
    }


	//设置SIM卡信息
    public void SetSIMInfo(string simInfo)
    {
        Debug.LogError("Unity3D: " + simInfo);
        // Expects a "status,number" string; input without a comma throws IndexOutOfRangeException
        // at sim[1].
        string[] sim = simInfo.Split(',');

        string status = sim[0];
        
        string number = sim[1];

        if (SDKType == BillSDKType.SanWang)
        {
            // Status 1 and 0 both select YDMM, 2 selects LTW and 3 selects AYX, each loading that
            // channel's codes. Any other value leaves SDKType as SanWang with no codes loaded.
            switch (status.Trim())
            {
                case "1":
                    SDKType = BillSDKType.YDMM;
                    loadPayCodeJsonData(SDKType);
                    break;
                case "2":
                    SDKType = BillSDKType.LTW;
                    loadPayCodeJsonData(SDKType);
                    break;
                case "3":
                    SDKType = BillSDKType.AYX;
                    loadPayCodeJsonData(SDKType);
                        
                    // Only the AYX result turns on the AiYouXiMoreMgr labels, and only when that
                    // manager is present.
                    if (AiYouXiMoreMgr.Instance)
                    {               
                        AiYouXiMoreMgr.Instance.ActiveAYXM();   //激活搜爱游戏成功的两个文字
                        AiYouXiMoreMgr.Instance.ActiveLable(BillSDKType.AYX);  //激活下角标爱游戏的logo
                    }
                    break;

                case "0":
                    SDKType = BillSDKType.YDMM;
                    loadPayCodeJsonData(SDKType);
                    break;

                default:
                    break;
            }
        }
        else
        {
           
            // For a channel that is already chosen, the codes are loaded again, YDMM included
            // through the call after the switch. The AYX labels are turned on whatever the channel
            // is.
            switch (SDKType)
            {
                case BillSDKType.LTW :
                    loadPayCodeJsonData(SDKType);
                    break;

                case BillSDKType.AYX:
                    loadPayCodeJsonData(SDKType);
                    break;

                case BillSDKType.YDJD :
                    loadPayCodeJsonData(SDKType);
                    break;

                case BillSDKType.YDMM:

                    break;

                default:
                    break;

            }
            AiYouXiMoreMgr.Instance.ActiveAYXM();
            AiYouXiMoreMgr.Instance.ActiveLable(BillSDKType.AYX);  //激活下角标爱游戏的logo
        
            loadPayCodeJsonData(SDKType);
          
        }


        // Status 0 selects YDMM above but still counts as having no SIM.
        if (status.Trim() == "1" || status.Trim() == "2" || status.Trim() == "3")
        {
            IsHaveSIM = true;

            // Keeps the last 11 characters: a 13-character number loses its first two, and one
            // shorter than 11 becomes empty.
            if (!string.IsNullOrEmpty(number)&& number.Length>=11)
            {
                number = number.Substring(number.Length - 11, 11);
            }
            else
            {
                number = string.Empty;
            }
            PhoneNumber = number;
            Debug.LogError(PhoneNumber);
           
        }
        else
        {
            IsHaveSIM = false;
        }
    }

    void loadPayCodeJsonData(BillSDKType type)
    {

        // Reads Resources/JsonFiles/ProductCode on every call; if the asset is missing, t is null
        // and ToString throws.
        TextAsset t = (TextAsset)Resources.Load("JsonFiles/ProductCode");
        string textCode = t.ToString();

        // The JSON root holds one object per channel name, each with a PayCode object that maps
        // product names to codes. That inner dictionary is handed to the channel's manager, so its
        // Instance must already exist.
        var dict = Json.Deserialize(textCode) as Dictionary<string, object>;

        switch (type)
        {

            case BillSDKType.YDMM:
                var YDMM = dict["YDMM"] as Dictionary<string, object>;
                YDMMMgr.Instance.PayCodeDic = YDMM["PayCode"] as Dictionary<string, object>;
                break;

            case BillSDKType.LTW:
                var LTW = dict["LTW"] as Dictionary<string, object>;
                UnicomWoMgr.Instance.PayCodeDic = LTW["PayCode"] as Dictionary<string, object>;
                break;

            // NoSDK needs no codes, and SanWang, which has no case here, loads nothing.
            case BillSDKType.NoSDK:
                break;

            case BillSDKType.AYX:
                var AYX = dict["AYX"] as Dictionary<string, object>;
                AYXSDKMgr.Instance.PayCodeDic = AYX["PayCode"] as Dictionary<string, object>;
                break;

            case BillSDKType.YDJD:
                var YDJD = dict["YDJD"] as Dictionary<string, object>;
                YDJDSDKMgr.Instance.PayCodeDic = YDJD["PayCode"] as Dictionary<string, object>;
                break;
        }
    }


    public void StartPay(ProductNameType productNameType)
    {
        Debug.LogError("productNameType ====================" + productNameType); 

        // SanWang and Default match no case, so a purchase started before the SIM reply is
        // ignored.
        switch (SDKType)
        {    
            case BillSDKType.YDMM:

                Debug.LogError("Start vMM Pay!!!!!!!!!!!!!!!!");
               
                YDMMMgr.Instance.StartPay(productNameType);
                break;
            case BillSDKType.LTW:
                UnicomWoMgr.Instance.StartPay(productNameType);
                break;
            case BillSDKType.NoSDK:
                // NoSDK grants the product at once, with no payment step.
                NoSDKMgr.Instance.Handler_PaySucceed(productNameType);
                break;
            case BillSDKType.AYX:
                AYXSDKMgr.Instance.StartPay(productNameType);
                break;

            case BillSDKType.YDJD:

                YDJDSDKMgr.Instance.StartPay(productNameType);

                break;

        }
    }
}
