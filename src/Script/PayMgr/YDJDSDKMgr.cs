/*
 * Runs another billing channel in the same way as AYXSDKMgr. StartPay builds the parallel key and
 * value lists once, looks up the product's pay code and calls Billing on the current Android
 * activity. Its result methods are public and hand the code, dictionary and lists to
 * PayResultCallBack. GetMoreGame and ExitGame forward plain calls to the activity.
 */
using UnityEngine;
using System.Collections.Generic;

public class YDJDSDKMgr : MonoBehaviour
{
    public static YDJDSDKMgr Instance;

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
        // Each ProductNameType from 0 to PayCodeDic.Count-1 needs a key in the dictionary, or
        // building the lists throws KeyNotFoundException.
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

        // A product missing from this channel's PayCode object throws KeyNotFoundException before
        // Billing is reached.
        payCode = PayCodeDic[productNameType.ToString()].ToString();

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Billing", payCode);
            }
        }
    }

    /// <summary>
    /// Passes the code unchanged, so it must equal a PayCode value exactly for a product to be
    /// found.
    /// </summary>
    public void BillingSucceed(string payCode)
    {
        PayResultCallBack.Instance.BillingSucceedCallBack(payCode,PayCodeDic,payCodeKeyList,payCodeValueList);
    }


    public void BillingFailed(string payCode)
    {
        PayResultCallBack.Instance.BillingFailedCallBack(payCode,PayCodeDic,payCodeKeyList,payCodeValueList);
    }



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
}
