/*
 * Turns an NPC into a zombie when the player or a zombie touches its trigger, and pays out that
 * NPC type's reward. OnTriggerEnter filters by game state, collider layer and AI modes. It then
 * uses the locked flag and deactivates the object, so one activation pays once. A contact tagged
 * Feibiao gets an effect and a sound and runs its own copy of the reward switch; any other contact
 * goes through npcTriggerHandle. Each reward spawns the matching ZombieType here, heals the
 * player, shows the heal as a floating number, adds gold and counts one zombie.
 */
using UnityEngine;

public class NPCTrigger : MonoBehaviour {
	[SerializeField]
	public NPCType npcType;
	/// <summary>
	/// Set on the first valid contact so any later OnTriggerEnter in the same activation does
	/// nothing; OnEnable clears it again.
	/// </summary>
	private bool locked = false ;
	/// <summary>
	/// Heal multiplier for Peri and Qing: 15 becomes 18, 27 becomes 32.4 and 35 becomes 42.
	/// </summary>
	private float xiameiAddH = 1.2f;
	/// <summary>
	/// Runs on every re-activation, so a trigger that hid itself after firing can pay out again the
	/// next time it is shown.
	/// </summary>
	void OnEnable(){
		locked=false;
	}
	void OnTriggerEnter(Collider other) {
		// No reward in any state other than GameRunning.
		if(GameManger._CurrentGameState!=GameState.GameRunning) return;
		// Only colliders on PlayerLayer (9) or ZombieLayer (14) count; anything else passes
		// through without effect.
		if(other.gameObject.layer==GameLayer.PlayerLayer||other.gameObject.layer==GameLayer.ZombieLayer){
			// Skipped while DeathRunAI is enabled with HpSlider.value at or below 0, or while
			// UnderRunAI is enabled; the lock is not set on this path, so a later contact can
			// still fire.
			if ((AIMgr.Instance.DeathRunAI.enabled&&PlayerHPMgr.Instance.HpSlider.value<=0)||AIMgr.Instance.UnderRunAI.enabled)return;
			if(!locked){

				// Lock first and hide the NPC at once, so no second contact in this activation can
				// pay the same reward.
				locked=true;
				gameObject.SetActive(false);
				// Non-Feibiao contacts go to npcTriggerHandle, which also calls
				// UILT.Instance.UpdateZombie at the end; the Feibiao branch below adds an effect
				// and a smoke sound instead.
				if(other.tag!="Feibiao"){
					AIMgr.Instance.RandomShowSkill();
					npcTriggerHandle(npcType);
				}
				else{
					AIMgr.Instance.RandomShowSkill();
					// One FeibiaoEff copy is placed at this NPC's position for every Feibiao
					// contact that gets past the lock.
					GameObject tt=GameObject.Instantiate(AIMgr.Instance.FeibiaoEff) as GameObject;
					tt.transform.position=this.transform.position;
					SoundManager.Instance.PlayOneShot(EffectMusicType.Smook);
					// Same amounts per type as npcTriggerHandle, but this switch has no
					// UILT.Instance.UpdateZombie call after it.
					switch(npcType)
					{
					// General: spawns ZombieNormal, heals 15 (18 for Peri or Qing), and shows the
					// negated heal 5 units above the NPC.
					case NPCType.General:
						AIMgr.Instance.EnableAI(PlayerAI.AddZombie,ZombieType.ZombieNormal,this.transform.position);
						UIMgr.Instance.ShowGoldAdd(this.transform);
						// Qing is in both this check and the gold check below, so Qing gets the
						// heal multiplier and the gold amount of 2.
						if(PlayerManager.Instance.CurrentPlayer==Characters.Peri||PlayerManager.Instance.CurrentPlayer==Characters.Qing)
						{
							PlayerHPMgr.Instance.AddHp(15.0f*xiameiAddH);
							UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-15.0f)*xiameiAddH,false);
						}
						else
						{
							PlayerHPMgr.Instance.AddHp(15.0f);
							UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-15.0f),false);
						}
						// Police or Qing pass 2 to AddSingleData for gold; every other character
						// uses the call's default amount.
						if(PlayerManager.Instance.CurrentPlayer==Characters.Police||PlayerManager.Instance.CurrentPlayer==Characters.Qing){
							PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,2);
						}
						else
						{
							PlayerDataMgr.Instance.AddSingleData(Datatype.Gold);
						}

						PlayerDataMgr.Instance.AddSingleData(Datatype.Zombie);

						break;
					// Police: spawns ZombiePolice and heals 35, or 42 for Peri or Qing.
					case NPCType.Police:
						AIMgr.Instance.EnableAI(PlayerAI.AddZombie,ZombieType.ZombiePolice,this.transform.position);
						UIMgr.Instance.ShowGoldAdd(this.transform);
						if(PlayerManager.Instance.CurrentPlayer==Characters.Peri||PlayerManager.Instance.CurrentPlayer==Characters.Qing)
						{
							PlayerHPMgr.Instance.AddHp(35.0f*xiameiAddH);
							UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f)*xiameiAddH,false);
						}
						else
						{
							PlayerHPMgr.Instance.AddHp(35.0f);
							UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f),false);
						}

						if(PlayerManager.Instance.CurrentPlayer==Characters.Police||PlayerManager.Instance.CurrentPlayer==Characters.Qing){
							PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,2);
						}
						else
						{
							PlayerDataMgr.Instance.AddSingleData(Datatype.Gold);
						}

						PlayerDataMgr.Instance.AddSingleData(Datatype.Zombie);

						break;
					// Pedlar: spawns ZombieMerchant and heals a fixed 30 with no character
					// multiplier; its gold comes from BoxReward.GetRandomRewardGold instead of
					// AddSingleData(Gold).
					case NPCType.Pedlar:
						AIMgr.Instance.EnableAI(PlayerAI.AddZombie,ZombieType.ZombieMerchant,this.transform.position);
						UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-30.0f),false);
						UIMgr.Instance.ShowGoldAdd(this.transform);
						PlayerHPMgr.Instance.AddHp(30.0f);
						BoxReward.Instance.GetRandomRewardGold();

						PlayerDataMgr.Instance.AddSingleData(Datatype.Zombie);

						break;
					// Soldier: spawns ZombieSoldier and heals 35, or 42 for Peri or Qing.
					case NPCType.Soldier:
						AIMgr.Instance.EnableAI(PlayerAI.AddZombie,ZombieType.ZombieSoldier,this.transform.position);
						UIMgr.Instance.ShowGoldAdd(this.transform);
						if(PlayerManager.Instance.CurrentPlayer==Characters.Peri||PlayerManager.Instance.CurrentPlayer==Characters.Qing)
						{
							PlayerHPMgr.Instance.AddHp(35.0f*xiameiAddH);
							UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f)*xiameiAddH,false);
						}
						else
						{
							PlayerHPMgr.Instance.AddHp(35.0f);
							UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f),false);
						}
						if(PlayerManager.Instance.CurrentPlayer==Characters.Police||PlayerManager.Instance.CurrentPlayer==Characters.Qing){
							PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,2);
						}
						else
						{
							PlayerDataMgr.Instance.AddSingleData(Datatype.Gold);
						}
						PlayerDataMgr.Instance.AddSingleData(Datatype.Zombie);

						break;
					// Ruffian: spawns ZombieRuffian and heals 27, or 32.4 for Peri or Qing.
					case NPCType.Ruffian:
						AIMgr.Instance.EnableAI(PlayerAI.AddZombie,ZombieType.ZombieRuffian,this.transform.position);
						UIMgr.Instance.ShowGoldAdd(this.transform);
						if(PlayerManager.Instance.CurrentPlayer==Characters.Peri||PlayerManager.Instance.CurrentPlayer==Characters.Qing)
						{
							PlayerHPMgr.Instance.AddHp(27.0f*xiameiAddH);
							UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-27.0f)*xiameiAddH,false);
						}
						else
						{
							PlayerHPMgr.Instance.AddHp(27.0f);
							UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-27.0f),false);
						}
						if(PlayerManager.Instance.CurrentPlayer==Characters.Police||PlayerManager.Instance.CurrentPlayer==Characters.Qing){
							PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,2);
						}
						else
						{
							PlayerDataMgr.Instance.AddSingleData(Datatype.Gold);
						}
						PlayerDataMgr.Instance.AddSingleData(Datatype.Zombie);

						break;
					// Miner: spawns ZombieMiner and heals 35, or 42 for Peri or Qing.
					case NPCType.Miner:
						AIMgr.Instance.EnableAI(PlayerAI.AddZombie,ZombieType.ZombieMiner,this.transform.position);
						UIMgr.Instance.ShowGoldAdd(this.transform);
						if(PlayerManager.Instance.CurrentPlayer==Characters.Peri||PlayerManager.Instance.CurrentPlayer==Characters.Qing)
						{
							PlayerHPMgr.Instance.AddHp(35.0f*xiameiAddH);
							UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f)*xiameiAddH,false);
						}
						else
						{
							PlayerHPMgr.Instance.AddHp(35.0f);
							UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f),false);
						}
						if(PlayerManager.Instance.CurrentPlayer==Characters.Police||PlayerManager.Instance.CurrentPlayer==Characters.Qing){
							PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,2);
						}
						else
						{
							PlayerDataMgr.Instance.AddSingleData(Datatype.Gold);
						}
						PlayerDataMgr.Instance.AddSingleData(Datatype.Zombie);

						break;
					// Aborigines: spawns ZombieTuZhu and heals 35, or 42 for Peri or Qing.
					case NPCType.Aborigines:
						AIMgr.Instance.EnableAI(PlayerAI.AddZombie,ZombieType.ZombieTuZhu,this.transform.position);
						UIMgr.Instance.ShowGoldAdd(this.transform);
						if(PlayerManager.Instance.CurrentPlayer==Characters.Peri||PlayerManager.Instance.CurrentPlayer==Characters.Qing)
						{
							PlayerHPMgr.Instance.AddHp(35.0f*xiameiAddH);
							UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f)*xiameiAddH,false);
						}
						else
						{
							PlayerHPMgr.Instance.AddHp(35.0f);
							UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f),false);
						}
						if(PlayerManager.Instance.CurrentPlayer==Characters.Police||PlayerManager.Instance.CurrentPlayer==Characters.Qing){
							PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,2);
						}
						else
						{
							PlayerDataMgr.Instance.AddSingleData(Datatype.Gold);
						}
						PlayerDataMgr.Instance.AddSingleData(Datatype.Zombie);

						break;
					}
				}
				
				
				
			}
			
		}
		
	}
	/// <summary>
	/// Applies one NPC type's reward: AIMgr.EnableAI spawns the matching zombie here, then come the
	/// heal, the popup, the gold and the zombie count. An NPCType with no case below gets no reward
	/// but still reaches UpdateZombie.
	/// </summary>
	void npcTriggerHandle(NPCType type)
	{
		switch(type)
		{
		case NPCType.General:
			AIMgr.Instance.EnableAI(PlayerAI.AddZombie,ZombieType.ZombieNormal,this.transform.position);
			UIMgr.Instance.ShowGoldAdd(this.transform);
			// General adds gold before healing, while the other cases heal first; the gold rule is
			// the same, 2 for Police or Qing and the default otherwise.
			if(PlayerManager.Instance.CurrentPlayer==Characters.Police||PlayerManager.Instance.CurrentPlayer==Characters.Qing){
				PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,2);
			}
			else
			{
				PlayerDataMgr.Instance.AddSingleData(Datatype.Gold);
			}
			if(PlayerManager.Instance.CurrentPlayer==Characters.Peri||PlayerManager.Instance.CurrentPlayer==Characters.Qing)
			{
				PlayerHPMgr.Instance.AddHp(15.0f*xiameiAddH);
				UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-15.0f)*xiameiAddH,false);
			}
			else
			{
				PlayerHPMgr.Instance.AddHp(15.0f);
				UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-15.0f),false);
			}
			PlayerDataMgr.Instance.AddSingleData(Datatype.Zombie);

			break;
		case NPCType.Police:
			AIMgr.Instance.EnableAI(PlayerAI.AddZombie,ZombieType.ZombiePolice,this.transform.position);
			UIMgr.Instance.ShowGoldAdd(this.transform);

			// Police heal: 35, or 35 × 1.2 = 42 for Peri or Qing, with the popup given the same
			// amount negated.
			if(PlayerManager.Instance.CurrentPlayer==Characters.Peri||PlayerManager.Instance.CurrentPlayer==Characters.Qing)
			{
				PlayerHPMgr.Instance.AddHp(35.0f*xiameiAddH);
				UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f)*xiameiAddH,false);
			}
			else
			{
				PlayerHPMgr.Instance.AddHp(35.0f);
				UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f),false);
			}
			if(PlayerManager.Instance.CurrentPlayer==Characters.Police||PlayerManager.Instance.CurrentPlayer==Characters.Qing){
				PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,2);
			}
			else
			{
				PlayerDataMgr.Instance.AddSingleData(Datatype.Gold);
			}
			PlayerDataMgr.Instance.AddSingleData(Datatype.Zombie); 

			break;
		// Pedlar has no character checks at all: always 30 HP, with gold from BoxReward's random
		// reward.
		case NPCType.Pedlar:
			AIMgr.Instance.EnableAI(PlayerAI.AddZombie,ZombieType.ZombieMerchant,this.transform.position);
			UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-30.0f),false);
			UIMgr.Instance.ShowGoldAdd(this.transform);
			PlayerHPMgr.Instance.AddHp(30.0f);

			BoxReward.Instance.GetRandomRewardGold();
			PlayerDataMgr.Instance.AddSingleData(Datatype.Zombie); 

			break;
		case NPCType.Soldier:
			AIMgr.Instance.EnableAI(PlayerAI.AddZombie,ZombieType.ZombieSoldier,this.transform.position);
			UIMgr.Instance.ShowGoldAdd(this.transform);
			if(PlayerManager.Instance.CurrentPlayer==Characters.Peri||PlayerManager.Instance.CurrentPlayer==Characters.Qing)
			{
				PlayerHPMgr.Instance.AddHp(35.0f*xiameiAddH);
				UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f)*xiameiAddH,false);
			}
			else
			{
				PlayerHPMgr.Instance.AddHp(35.0f);
				UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f),false);
			}
			if(PlayerManager.Instance.CurrentPlayer==Characters.Police||PlayerManager.Instance.CurrentPlayer==Characters.Qing){
				PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,2);
			}
			else
			{
				PlayerDataMgr.Instance.AddSingleData(Datatype.Gold);
			}
			PlayerDataMgr.Instance.AddSingleData(Datatype.Zombie); 

			break;
		case NPCType.Ruffian:
			AIMgr.Instance.EnableAI(PlayerAI.AddZombie,ZombieType.ZombieRuffian,this.transform.position);
			UIMgr.Instance.ShowGoldAdd(this.transform);

			// Ruffian heal: 27, or 27 × 1.2 = 32.4 for Peri or Qing.
			if(PlayerManager.Instance.CurrentPlayer==Characters.Peri||PlayerManager.Instance.CurrentPlayer==Characters.Qing)
			{
				PlayerHPMgr.Instance.AddHp(27.0f*xiameiAddH);
				UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-27.0f)*xiameiAddH,false);
			}
			else
			{
				PlayerHPMgr.Instance.AddHp(27.0f);
				UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-27.0f),false);
			}
			if(PlayerManager.Instance.CurrentPlayer==Characters.Police||PlayerManager.Instance.CurrentPlayer==Characters.Qing){
				PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,2);
			}
			else
			{
				PlayerDataMgr.Instance.AddSingleData(Datatype.Gold);
			}
			PlayerDataMgr.Instance.AddSingleData(Datatype.Zombie); 

			break;
		case NPCType.Miner:
			AIMgr.Instance.EnableAI(PlayerAI.AddZombie,ZombieType.ZombieMiner,this.transform.position);
			UIMgr.Instance.ShowGoldAdd(this.transform);

			if(PlayerManager.Instance.CurrentPlayer==Characters.Peri||PlayerManager.Instance.CurrentPlayer==Characters.Qing)
			{
				PlayerHPMgr.Instance.AddHp(35.0f*xiameiAddH);
				UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f)*xiameiAddH,false);
			}
			else
			{
				PlayerHPMgr.Instance.AddHp(35.0f);
				UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f),false);
			}
			if(PlayerManager.Instance.CurrentPlayer==Characters.Police||PlayerManager.Instance.CurrentPlayer==Characters.Qing){
				PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,2);
			}
			else
			{
				PlayerDataMgr.Instance.AddSingleData(Datatype.Gold);
			}
			PlayerDataMgr.Instance.AddSingleData(Datatype.Zombie);

			break;
		case NPCType.Aborigines:
			AIMgr.Instance.EnableAI(PlayerAI.AddZombie,ZombieType.ZombieTuZhu,this.transform.position);
			UIMgr.Instance.ShowGoldAdd(this.transform);

			// Aborigines spawns ZombieTuZhu; heal and gold rules match Police, Soldier and Miner.
			if(PlayerManager.Instance.CurrentPlayer==Characters.Peri||PlayerManager.Instance.CurrentPlayer==Characters.Qing)
			{
				PlayerHPMgr.Instance.AddHp(35.0f*xiameiAddH);
				UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f)*xiameiAddH,false);
			}
			else
			{
				PlayerHPMgr.Instance.AddHp(35.0f);
				UIMgr.Instance.ShowZombieDamage(this.transform.position+new Vector3(0,5.0f,0),(-35.0f),false);
			}
			if(PlayerManager.Instance.CurrentPlayer==Characters.Police||PlayerManager.Instance.CurrentPlayer==Characters.Qing){
				PlayerDataMgr.Instance.AddSingleData(Datatype.Gold,2);
			}
			else
			{
				PlayerDataMgr.Instance.AddSingleData(Datatype.Gold);
			}
			PlayerDataMgr.Instance.AddSingleData(Datatype.Zombie);

			break;
		}
		// Runs after whichever case matched, so the zombie count has already been incremented when
		// the display is refreshed.
		UILT.Instance.UpdateZombie();
	}
}
