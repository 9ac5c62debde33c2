/*
 * Road-cell trigger that fires the first time the player or a Kulou-layer object enters it after
 * each enable. It tells CellMgr which branch was taken and asks for the next road segment: Normal
 * and WJ modes use GenerateCellMsg, and other modes use GenerateCgCell with a road id from
 * ReadNpcInfo.
 */
using UnityEngine;

public class CellTrigger : MonoBehaviour 
{
    public LcellType _LocalCellType = LcellType.Normal;
    /// <summary>
    /// Reset in OnEnable, so a cell that is disabled and re-enabled can trigger again.
    /// </summary>
    bool HasCreateRoad = false;
    
    static int Box = 1;
    void OnEnable()
    {
        HasCreateRoad = false;
    }
    static int times = 0;
	void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.layer == GameLayer.PlayerLayer||other.gameObject.layer == GameLayer.KulouLayer)
        {
            // Guard so several colliders entering the same cell request only one new segment.
            if (!HasCreateRoad)
            {
                
                HasCreateRoad = true;
                // Normal maps to NONE, LeftChild to LEFT and RightChild to RIGHT; the branch is
                // stored before generation is requested.
                switch (_LocalCellType)
                {
                    case LcellType.Normal:
                        CellMgr.Instance.CurrentChooseType = ChildRoadType.NONE;
                        break;
                    case LcellType.LeftChild:
                        CellMgr.Instance.CurrentChooseType = ChildRoadType.LEFT;
                        break;
                    case LcellType.RightChild:
                        CellMgr.Instance.CurrentChooseType = ChildRoadType.RIGHT;
                        break;

                }
                if (MainMenu.Instance._CurrentModel == GameMode.Normal || MainMenu.Instance._CurrentModel == GameMode.WJ)
                {
                    CellMgr.Instance.GenerateCellMsg(true);
                }
                else
                {
                    int t = ReadNpcInfo.Instance.GetCgRoadID();
                    CellMgr.Instance.GenerateCgCell(t,true);
                    Debug.LogError("Road Id ==========="+t);
                    
                }
            }
        }
    }
	
}
