/*
 * Drives the choice point of a forked road cell. Entering the trigger marks tm as the current turn
 * tile and opens the choice window in CellMgr; leaving it hides the choice hints and closes the
 * window. While any invincibility skill is active, both entry and exit pick a path from the tile
 * name: T_ picks at random, LL_ goes left and LR_ goes right, with the random pick made only when
 * the player has not chosen yet.
 */
using System;
using UnityEngine;
/// <summary>
/// 分隔路CellTrigger脚本
/// </summary>
public class TurnTrig : MonoBehaviour
{

	public TileMarker tm;
    private bool InvinceibleChoose = false;
    [SerializeField]
    private bool Locked1 = false;
    [SerializeField]
    private bool Locked2 = false;
    /// <summary>
    /// Enabling the trigger refills tm's waypoint queues if they were drained, so tm must be
    /// assigned.
    /// </summary>
    void OnEnable()
    {
        bool LHasChlid = false;
        bool RHasChlid = false;

        tm.checkLRWayPt();
    }

	void OnTriggerEnter(Collider other)
	{
        // Kulou-layer objects open the window here, but the exit handler reacts only to player and
        // zombie layers.
        if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.KulouLayer || other.gameObject.layer == GameLayer.ZombieLayer)
		{
            Locked1 = true;
            CellMgr.Instance.PlayerCanChoose = true;
            // Other code reads the current turn tile from CellMgr; the checks below use its name
            // prefix.
            CellMgr.Instance.CurrentTurnTilemarker = tm;
            ShowHint();
            CellMgr.Instance.CurrentChooseType = ChildRoadType.NONE;
            CellMgr.Instance.remaindWaypt = true;

            // No choice made yet: every prefix, including T_, gets an automatic path.
            if(CellMgr.Instance.PlayerchoseType == ChildRoadType.NONE)
			{
                if(IsInvinceible())
                {
                    if(CellMgr.Instance.CurrentTurnTilemarker.transform.name.StartsWith("T_"))
                    {
                        // Integer Range(1, 3) returns 1 or 2, an even split between right and
                        // left.
                        int i = UnityEngine.Random.Range(1, 3);
                        if (i == 1)
                        {
                            CellMgr.Instance.ChooseRightPath(false);
                        }
                        else
                        {
                            CellMgr.Instance.ChooseLeftPath(false);
                        }
                    }
                    else if(CellMgr.Instance.CurrentTurnTilemarker.transform.name.StartsWith("LL_"))
                    {
                        CellMgr.Instance.ChooseLeftPath(false);
                    }
                    else if(CellMgr.Instance.CurrentTurnTilemarker.transform.name.StartsWith("LR_"))
                    {
                        CellMgr.Instance.ChooseRightPath(false);
                    }                 
                }
            }
            else
            {
                //此处需要判断技能启动
                if (IsInvinceible())
                {
                    // Once the player has chosen, only LL_ and LR_ tiles override it; a T_ tile
                    // keeps the player's choice.
                    if (CellMgr.Instance.CurrentTurnTilemarker.transform.name.StartsWith("LL_"))
                    {
                        CellMgr.Instance.ChooseLeftPath(false);
                    }
                    else if (CellMgr.Instance.CurrentTurnTilemarker.transform.name.StartsWith("LR_"))
                    {
                        CellMgr.Instance.ChooseRightPath(false);
                    }
                }
            }
        }
	}

    /// <summary>
    /// Has no body, so entering shows no hint.
    /// </summary>
    private void ShowHint()
    {  
    }

    /// <summary>
    /// Turns off both side choice hints through their owning singletons.
    /// </summary>
    private void HideHint()
    {
            HPAndRMove.Instance.RightChooseHint.SetActive(false);
            BLLMove.Instance.LeftChooseHint.SetActive(false);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer)
        {
            Locked2 = true;
            HideHint();
            if (CellMgr.Instance.PlayerchoseType == ChildRoadType.NONE)
            {
                if (IsInvinceible())
                {
                    if (CellMgr.Instance.CurrentTurnTilemarker.transform.name.StartsWith("T_"))
                    {
                        int i = UnityEngine.Random.Range(1, 3);
                        if (i == 1)
                        {
                            CellMgr.Instance.ChooseRightPath(false);
                        }
                        else
                        {
                            CellMgr.Instance.ChooseLeftPath(false);
                        }
                    }
                    else if (CellMgr.Instance.CurrentTurnTilemarker.transform.name.StartsWith("LL_"))
                    {
                        CellMgr.Instance.ChooseLeftPath(false);
                    }
                    else if (CellMgr.Instance.CurrentTurnTilemarker.transform.name.StartsWith("LR_"))
                    {
                        CellMgr.Instance.ChooseRightPath(false);
                    }
                }
            }
            else
            {
                //此处需要判断技能启动
                if (IsInvinceible())
                {
                    if (CellMgr.Instance.CurrentTurnTilemarker.transform.name.StartsWith("LL_"))
                    {
                        CellMgr.Instance.ChooseLeftPath(false);
                    }
                    else if (CellMgr.Instance.CurrentTurnTilemarker.transform.name.StartsWith("LR_"))
                    {
                        CellMgr.Instance.ChooseRightPath(false);
                    }
                }
            }
            // Closing the window comes last, after any automatic pick on exit.
            CellMgr.Instance.PlayerCanChoose = false;
        }
    }

    void OnTriggerStay(Collider other)
    {

    }

    //检测是否有无敌技能，一旦有无敌技能，启动、Cell重置时即选择路径
    private bool IsInvinceible()
    {
        // True when any of fourteen skill components is enabled; unlike the checks in TaoHarm,
        // this list includes UnderRunAI and FeibiaoAI.
        bool v = false;
        if (AIMgr.Instance.UnderRunAI.enabled || AIMgr.Instance.FastFowardAI.enabled || AIMgr.Instance.FastRun.enabled || 
            AIMgr.Instance.FastWingAI.enabled || AIMgr.Instance.DeathRunAI.enabled || AIMgr.Instance.MultiBodyAI.enabled
            || AIMgr.Instance.FastRollAI.enabled || AIMgr.Instance.PoliceEnergeAI.enabled || AIMgr.Instance.AXMEnergeAI.enabled
            || AIMgr.Instance.STEnergeAI.enabled || AIMgr.Instance.QingEnergeAI.enabled || AIMgr.Instance.GuiEnergeAI.enabled 
            || AIMgr.Instance.Rainbow.enabled || AIMgr.Instance.FeibiaoAI.enabled)
        {
            v = true;
        }
        return v;
    }
}
