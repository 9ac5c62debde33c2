/*
 * Notice panel with a text line: ShowNtf sets the text and shows it, Quit fades and hides it after
 * delayTime, and the VIP buttons start the VIP payment or open the VIP screen, only while VIP is
 * inactive.
 */
using UnityEngine;
using System.Collections;

public class ToolPurchaseNtf : MonoBehaviour {

    public static ToolPurchaseNtf Instance;
    [SerializeField]
    UILabel NtfText;

    [SerializeField]
    float delayTime;
    [SerializeField]
    GameObject Root;
    [SerializeField]
    TweenAlpha Ta;
    [SerializeField]
    GameObject Mask;
    void Awake()
    {
        Instance = this;
    }


    public void BuyVIP()
    {
        if(!PlayerDataMgr.Instance.GetVIPActiveState())
        {
            //购买VIP
            PayMgr.Instance.StartPay(ProductNameType.VIP);
            
        }
    }

    public void OpenVIP()
    {
        if (!PlayerDataMgr.Instance.GetVIPActiveState())
        {
            VIPMgr.Instance.OpenVIPUI(false);
            Quit();
        }
    }

    private bool isOpen=false;
    //显示宝石提示UI
    public void ShowNtf(string ntf)
    {
        isOpen = true;
        Root.SetActive(true);
        NtfText.text = ntf;
        // Stops a pending hide from an earlier Quit so the new notice stays visible.
        StopAllCoroutines();
        Ta.ResetToBeginning();
    }

    private IEnumerator delayForDisable()
    {
        Ta.ResetToBeginning();
        Ta.PlayForward();

        yield return new WaitForSeconds(delayTime);
        Root.SetActive(false);
    }

    public void Quit()
    {
        if (isOpen)
        {
            StartCoroutine("delayForDisable");
            isOpen = false;
        }
    }
}
