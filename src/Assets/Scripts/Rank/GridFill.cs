using UnityEngine;

/// <summary>
/// 排行榜格子: 加入条目后重新排列
/// </summary>
public class GridFill : MonoBehaviour
{
    public void FillGrid()
    {
        GetComponent<UIGrid>().Reposition();
    }
}
