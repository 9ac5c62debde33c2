/*
 * Finishes absorption for objects the linked Magnet has already pulled in. When a human- or
 * police-layer object listed in its MagenetCoinObjList enters this inner trigger, it is taken off
 * the list and consumed. Plain coins just pay gold and vanish, while NPCs become a matching zombie
 * spawned at the player, also paying gold and healing.
 */
using System.Collections.Generic;
using UnityEngine;

public class InSideMagenet : MonoBehaviour {
	public Magnet mMagenet;
	public int i = 2;
	void OnEnable () {
	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.layer== GameLayer.HumainLayer || other.gameObject.layer== GameLayer.PoliceLayer) {
			// Objects the magnet never captured pass through untouched, so only magnetised ones
			// are consumed.
			if(!mMagenet.MagenetCoinObjList.Contains(other.gameObject)){
				return;
			}
			mMagenet.MagenetCoinObjList.Remove(other.gameObject);
			NPCType Type=NPCType.Faller;
			NPCTrigger mCoinTrigger= other.gameObject.GetComponentInChildren<NPCTrigger>();
			// No NPCTrigger underneath means a non-NPC pickup; only objects tagged Coin pay, with
			// the Police character earning 2 gold instead of 1.
			if(!mCoinTrigger){
				if(other.tag == "Coin"){
					if(PlayerManager.Instance.CurrentPlayer == Characters.Police){
						PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,2);
					}else{
						PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,1);
					}
					UIMgr.Instance.ShowGoldAdd(PlayerManager.Instance.CurrentPlayerinfo.transform);
				}
				other.gameObject.SetActive(false);
				return;
			}else{
				Type= mCoinTrigger.npcType;
				other.gameObject.SetActive(false);
				ZombieType mType=ZombieType.ZombieNormal;
				// Types without a case, such as Faller, keep the ZombieNormal default.
				switch(Type){
				case NPCType.General:
					mType=ZombieType.ZombieNormal;
					break;
				case NPCType.Police:
					mType=ZombieType.ZombiePolice;
					break;
				case NPCType.Pedlar:
					mType=ZombieType.ZombieMerchant;
					break;
				case NPCType.Miner:
					mType=ZombieType.ZombieMiner;
					break;
				case NPCType.Ruffian:
					mType=ZombieType.ZombieRuffian;
					break;
				case NPCType.Soldier:
					mType=ZombieType.ZombieSoldier;
					break;
				case NPCType.Aborigines:
					mType=ZombieType.ZombieTuZhu;
					break;
				}
				AIMgr.Instance.EnableAI(PlayerAI.AddZombie,mType,PlayerManager.Instance.transform.position ,true);
				if(PlayerManager.Instance.CurrentPlayer == Characters.Police){
					PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,2);
				}else{
					PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,1);
				}
				UIMgr.Instance.ShowGoldAdd(PlayerManager.Instance.CurrentPlayerinfo.transform);
				// Each converted NPC heals 15 HP, shown as a -15 popup 5 units above this trigger.
				PlayerHPMgr.Instance.AddHp(15f);
				UIMgr.Instance.ShowZombieDamage(transform.position+new Vector3(0,5,0),-15,false);
				PlayerDataMgr.SingleZombieNum++;
				UILT.Instance.UpdateZombie();
			}
		}
	}
}
