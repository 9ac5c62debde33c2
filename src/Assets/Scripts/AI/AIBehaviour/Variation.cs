/*
 * On enable it only sets forward speed to 70 and turns itself off. CalcDis holds speed at 90 with
 * the fast effect until dis times (1 + ToolsAddtive) is covered, then destroys obj and restores
 * speed.
 */
using UnityEngine;
using System.Collections;

public class Variation : MonoBehaviour
{
	public Transform VariPartical;
	public float dis = 500;
    void OnEnable()
    {
		PlayerCtr.Instance.ForwardSpeed = 70;
        enabled = false;
    }

	IEnumerator CalcDis(GameObject obj)
	{
        PlayerManager.Instance.ShowFastEff();
		PlayerCtr.Instance.ForwardSpeed = 90;
		float endDis = PlayerDataMgr.SingleDistance + dis * (1 + PlayerManager.ToolsAddtive);
        while (PlayerDataMgr.SingleDistance < endDis)
		{
			yield return 1;
		}

		PlayerCtr.Instance.ForwardSpeed = 70;
		Destroy(obj);
		enabled = false;
        PlayerManager.Instance.HideFasteff();
	}

    public void ResetValue()
    {
        StopCoroutine("CalcDis");
    }
}
