/*
 * Runs one billing channel in the same way as AYXSDKMgr. StartPay builds the parallel key and
 * value lists on first use, resolves the product's pay code and calls Billing on the Android
 * activity. Results go to PayResultCallBack.
 */
using UnityEngine;
using System.Collections.Generic;
using GIFT;

//联通沃收费管理
public class UnicomWoMgr : MonoBehaviour
{
    public static UnicomWoMgr Instance;

    public Dictionary<string, object> PayCodeDic;

    List<int> payCodeKeyList;
    List<string> payCodeValueList;

	private string payCode = string.Empty;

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
            for (int i = 0; i < PayCodeDic.Count; i++)
            {
                payCodeKeyList.Add(i);

                payCodeValueList.Add(PayCodeDic[((ProductNameType)i).ToString()].ToString());
            }
        }

        payCode = PayCodeDic[productNameType.ToString()].ToString();

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Billing", payCode);
            }
        }
    }


    public void Handler_PaySucceed(string payCode)
    {
        // Only the last three characters of the reported code are matched, so this channel's
        // PayCode values have to be those three characters. For "ABCDE123" the lookup uses "123";
        // a string shorter than three characters throws.
        string payCodeString = payCode.Substring((payCode.Length - 3), 3);
        BillingSucceed(payCodeString);
    }


    public void Handler_PayFailed(string payCode)
    {
        // Failures pass the full string on, unlike successes.
        BillingFailed(payCode);
    }

    public void Handler_PayFailed_2(string Msg)
    {
        // Only unpauses the game; no product lookup runs.
        Time.timeScale = 1;
    }

    #region 计费回调

    void BillingSucceed(string payCode)
    {
        PayResultCallBack.Instance.BillingSucceedCallBack(payCode, PayCodeDic, payCodeKeyList, payCodeValueList);
    }


    void BillingFailed(string payCode)
    {
        PayResultCallBack.Instance.BillingFailedCallBack(payCode, PayCodeDic, payCodeKeyList, payCodeValueList);
    }


    #endregion


}
