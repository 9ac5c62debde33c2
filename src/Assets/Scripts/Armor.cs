/*
 * Armor power-up component: enabling it hands the player's EnergeEff to AIMgr as the armor object
 * and shows it at colour level 3. PauseAI hides it and disables the component while a boss fight
 * runs. The coroutine keeps running while the component is disabled, and re-enabling afterwards
 * runs OnEnable again.
 */
using System.Collections;
using UnityEngine;

public class Armor : MonoBehaviour
{
	private void OnEnable()
	{
		AIMgr.Instance.AssiginArmor(PlayerManager.Instance.CurrentPlayerinfo.EnergeEff);
		PlayerManager.Instance.CurrentPlayerinfo.EnergeEff.gameObject.collider.enabled = true;
		PlayerManager.Instance.CurrentPlayerinfo.EnergeEff.SetActive(true);
		PlayerManager.Instance.CurrentPlayerinfo.EnergeEff.gameObject.SendMessage("SetEnergeColorLevel", 3);
		TouchScreen.Instance.ArmorColse();
	}

	public void PostponeDun()
	{
		NtfMgr.Instance.ShowNtf("增加3次伤害抵挡!", NtfSize.mid, 1, NtfLabelColorType.Yellow);
		// Find returns only active objects, so the effect is skipped when no Armor(Clone) exists.
		GameObject gameObject = GameObject.Find("Armor(Clone)");
		if (gameObject != null)
		{
			gameObject.SendMessage("PostponeDunEffect");
		}
	}

	public void PauseAI()
	{
		if (!base.enabled)
		{
			return;
		}
		PlayerManager.Instance.CurrentPlayerinfo.EnergeEff.SetActive(false);
		base.StartCoroutine("WaitForBossEnd", 0);
		base.enabled = false;
	}

	private IEnumerator WaitForBossEnd(float DeltaDis)
	{
		while (CellSceneMgr.BossStart && !CellSceneMgr.BossEnd)
		{
			yield return 1;
		}
		this.ContinueAI(DeltaDis);
		yield break;
	}

	private void ContinueAI(float dis)
	{
		base.enabled = true;
		PlayerManager.Instance.CurrentPlayerinfo.EnergeEff.SetActive(true);
		Debug.LogError("Armor Pause!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!2");
	}
}
