/*
 * Shows a two-second outlined notification when the player enters, chosen by Id: 0 warns of a
 * curve ahead and to tap left or right, 1 of a pit and to shrink, and any other value of a broken
 * bridge and to jump.
 */
using UnityEngine;
/// <summary>
/// 选择转向提示
/// </summary>
public class ChooseHintTrigger : MonoBehaviour 
{
    public int Id = 0;

	void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.layer == GameLayer.PlayerLayer)
        {
            if (Id == 0)
            {
                NtfMgr.Instance.ShowNtf("前方弯道！\n(单击左右转向)", NtfSize.min, 2, NtfLabelColorType.OutLine);
            }
            else if (Id == 1)
            {
                NtfMgr.Instance.ShowNtf("前方坑道！\n(注意收缩)", NtfSize.min, 2, NtfLabelColorType.OutLine);
            }
            else
            {
                NtfMgr.Instance.ShowNtf("前方断桥！\n(注意跳跃)", NtfSize.min, 2, NtfLabelColorType.OutLine);
            }
        }
	}
}
