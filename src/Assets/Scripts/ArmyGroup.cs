/*
 * Army-group power-up: on enable it requests one zombie per free follower slot through AIMgr's
 * AddZombie and heals the player by 30% of MaxEnerge. It then disables itself so the next pickup
 * runs OnEnable again.
 */
using UnityEngine;

public class ArmyGroup : MonoBehaviour
{
	[SerializeField]
	private float addHealth = 80f;

	private void OnEnable()
	{
		int zombiePostionIndex = AIMgr.ZombiePostionIndex;
		int maxZombie = AIMgr.MaxZombie;
		int num = 0;
		for (int i = 0; i < zombiePostionIndex; i++)
		{
			if (PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount == 0)
			{
				num++;
			}
		}
		// E.g. MaxZombie 20, index 12 and 3 emptied slots give 11 spawns, with types cycling 0–6.
		for (int j = 0; j < maxZombie - zombiePostionIndex + num; j++)
		{
			int i = (j < 7) ? j : (j % 7);
			ZombieType mZombietype = (ZombieType)i;
			AIMgr.Instance.EnableAI(PlayerAI.AddZombie, mZombietype, PlayerManager.Instance.CurrentPlayerinfo.transform.position, false);
		}
		PlayerHPMgr.Instance.AddHp(PlayerHPMgr.MaxEnerge * 0.3f);
		UIMgr.Instance.ShowZombieDamage(PlayerManager.Instance.CurrentPlayerinfo.transform.position + new Vector3(0f, 5f, 0f), (int)(-(int)this.addHealth), false);
		base.enabled = false;
	}
}
