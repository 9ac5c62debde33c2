/*
 * Barrel hit handler that runs when the component is enabled. It disables itself and does nothing
 * while FastFoward, FastWing or an energy power-up is active, or during DeathRun at zero HP.
 * Active armor absorbs the hit through EnableArmorCollision; otherwise the player loses 20% of
 * MaxEnerge.
 */
using UnityEngine;

public class Barrel : MonoBehaviour
{
	private void OnEnable()
	{
		if (AIMgr.Instance.FastFowardAI.enabled || AIMgr.Instance.PoliceEnergeAI.enabled || AIMgr.Instance.AXMEnergeAI.enabled || AIMgr.Instance.STEnergeAI.enabled || AIMgr.Instance.QingEnergeAI.enabled || AIMgr.Instance.GuiEnergeAI.enabled)
		{
			base.enabled = false;
			return;
		}
		if (AIMgr.Instance.FastWingAI.enabled)
		{
			base.enabled = false;
			return;
		}
		if (AIMgr.Instance.DeathRunAI.enabled && PlayerHPMgr.Instance.HpSlider.value <= 0f)
		{
			base.enabled = false;
			return;
		}
		if (AIMgr.Instance.ArmorAI.enabled)
		{
			AIMgr.Instance.EnableArmorCollision();
			AIMgr.Instance.ArmorAI.enabled = false;
			base.enabled = false;
		}
		else
		{
			PlayerHPMgr.Instance.ReduceHp(0.2f * PlayerHPMgr.MaxEnerge);
			// Only DeathRun can still be on here. During DeathRun the HP loss happens without a
			// damage number, and the barrel stays enabled.
			if (!AIMgr.Instance.FastFowardAI.enabled && !AIMgr.Instance.DeathRunAI.enabled && !AIMgr.Instance.PoliceEnergeAI.enabled && !AIMgr.Instance.AXMEnergeAI.enabled && !AIMgr.Instance.STEnergeAI.enabled && !AIMgr.Instance.QingEnergeAI.enabled && !AIMgr.Instance.GuiEnergeAI.enabled && !AIMgr.Instance.FastWingAI.enabled)
			{
				UIMgr.Instance.ShowZombieDamage(base.transform.position, (int)(0.2f * PlayerHPMgr.MaxEnerge), false);
				base.enabled = false;
			}
		}
	}
}
