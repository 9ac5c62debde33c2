/*
 * Starts a purchase by looking up the product's pay code in PayCodeDic, which PayMgr fills from
 * JSON, and passing it to the Billing method of the current Android activity. The result handlers
 * forward the reported pay code to PayResultCallBack, together with the dictionary and two
 * parallel lists, and PayResultCallBack maps the code back to a product. GetMoreGame and ExitGame
 * forward plain calls to the same activity.
 */
using UnityEngine;
using System.Collections.Generic;

public class AYXSDKMgr : MonoBehaviour
{

    public static AYXSDKMgr Instance;

    public Dictionary<string, object> PayCodeDic;

    /// <summary>
    /// Parallel lists filled on the first StartPay: entry i holds enum value i and the pay code of
    /// (ProductNameType)i, so PayResultCallBack can turn a code back into a product.
    /// </summary>
    List<int> payCodeKeyList;
    List<string> payCodeValueList;

	private string payCode=string.Empty;

    void Awake()
    {
        Instance = this;
    }


    public void StartPay(ProductNameType productNameType)
    {
        if (payCodeKeyList == null || payCodeValueList == null)
        {
            payCodeKeyList = new List<int>();
            payCodeValueList = new List<string>();
            // Assumes each enum value from 0 to Count-1 names a key in PayCodeDic; a missing name
            // throws KeyNotFoundException.
            for (int i = 0; i < PayCodeDic.Count; i++)
            {
                payCodeKeyList.Add(i);

                payCodeValueList.Add(PayCodeDic[((ProductNameType)i).ToString()].ToString());
            }
        }

        // A product absent from this channel's PayCode object throws here, before Billing is
        // called.
        payCode = PayCodeDic[productNameType.ToString()].ToString();

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Billing", payCode);
            }
        }
    }


    public void Handler_PayFailed_2(string Msg)
    {

        // Only unpauses the game; no product lookup runs on this failure path.
        Time.timeScale = 1;

    }


    public void Handler_PaySucceed(string payCode)
    {
        BillingSucceed(payCode);

    }

    public void Handler_PayFailed(string payCode)
    {
        BillingFailed(payCode);
    }


    #region 收费

    void BillingSucceed(string payCode)
    {
        PayResultCallBack.Instance.BillingSucceedCallBack(payCode, PayCodeDic, payCodeKeyList, payCodeValueList);
    }


    void BillingFailed(string payCode)
    {
        PayResultCallBack.Instance.BillingFailedCallBack(payCode,PayCodeDic,payCodeKeyList,payCodeValueList);
    }

    #endregion

    #region 游戏退出，进入爱游戏游戏

    public void GetMoreGame()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("GetMoreGame");
            }
        }
    }


    public void ExitGame()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ExitGame");
            }
        }
    }


    #endregion

}
