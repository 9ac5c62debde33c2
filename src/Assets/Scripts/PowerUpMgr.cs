/*
 * Holds shared distance thresholds, a prop count, an energy pool limit and two static flags, and
 * does nothing on Start.
 */
using Common.Tools;
using UnityEngine;
using Random = UnityEngine.Random;

public class PowerUpMgr : MonoBehaviour
{
    public const int PropNum = 6;
    public static bool IsSetBloodProp = false;
    public const int SetBloodProDis = 3000;
    public const int SetOthersPropDis = 1500;
    public const int SetBaoXiang = 2500;
    public const int EnergyPoolOepnLowerLimit = 40;

    public static bool IsSetOthersProp = false;

    private void Start()
    {
    }
}
