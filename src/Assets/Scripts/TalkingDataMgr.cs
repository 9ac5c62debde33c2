/*
 * Sends the saved user id and two analytics events through TalkingDataGA, with each event's value
 * as a string, such as the charge type name, a colon and the gem count.
 */
using UnityEngine;

public class TalkingDataMgr : MonoBehaviour
{
    public static TalkingDataMgr Instance;

    void Awake()
    {
        Instance = this;
    }

    public void SetAccount()
    {
        TalkingDataGA.SetAccount(PlayerDataMgr.Instance.UserId);
    }

    public void VirtualCoinChargeRequest(VirtualCoinChargeType type, int gems)
    {
        TalkingDataGA.OnEvent("VirtualCoinCharge", type + ":" + gems);
    }

    public void ChargeSuccess(ProductNameType type)
    {
        TalkingDataGA.OnEvent("ChargeSuccess", type.ToString());
    }
}
