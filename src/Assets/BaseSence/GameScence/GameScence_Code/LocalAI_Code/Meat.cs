/*
 * Heals the player each time the component is enabled, using _LocalMeatType. It spawns a healing
 * effect on the current player, plays the health sound, adds HP and shows the amount, then
 * disables itself so that the next enable heals again.
 */
using UnityEngine;

public class Meat : MonoBehaviour 
{
	public float AddhealthBymeat = 200;
	public float AddHealthByPork = 500;
	public MeatType _LocalMeatType;
	
	void OnEnable(){
		EnableMeatAI(_LocalMeatType);
	}
	
	public void EnableMeatAI(MeatType type){
		GameObject effMeat = (GameObject)Instantiate(Resources.Load("LoadPfb/heailngRitual"));
		effMeat.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
		effMeat.transform.localPosition = new Vector3(0, 0.1f, 0);
		
		effMeat.SetActive(true);
		
		SoundManager.Instance.PlayOneShot(EffectMusicType.health,0);
		
		// Meat adds 300 and BakePork adds 200, both scaled by 1 + ToolsAddtive. With ToolsAddtive
		// 0.5, Meat adds 450 and passes -450 to the damage display. Other types get only the
		// effect and the sound.
		if(type == MeatType.Meat){
			PlayerHPMgr.Instance.AddHp(300*(1+PlayerManager.ToolsAddtive));			
			UIMgr.Instance.ShowZombieDamage(PlayerManager.Instance.CurrentPlayerinfo.transform.position+(new Vector3(0,5f,0)),(int)(-300*(1+PlayerManager.ToolsAddtive)),false);
		}
		else if(type == MeatType.BakePork){
			PlayerHPMgr.Instance.AddHp(200*(1+PlayerManager.ToolsAddtive));			
			UIMgr.Instance.ShowZombieDamage(PlayerManager.Instance.CurrentPlayerinfo.transform.position+(new Vector3(0,5f,0)),(int)(-200*(1+PlayerManager.ToolsAddtive)),false);
		}
		
		this.enabled = false;
	}
}
