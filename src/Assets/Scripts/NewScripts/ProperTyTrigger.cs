using UnityEngine;

public class ProperTyTrigger : MonoBehaviour {

	#region Variable
	/// <summary>
	/// 道具类型
	/// </summary>
	[SerializeField]
	private ProperType type;
	[SerializeField] private GameObject effectGO;
	
	#endregion
	private bool isTrigger = false;
	#region Actions
	/// <summary>
	/// 重置触发状态
	/// </summary>
	private void OnEnable ()
	{
		this.isTrigger = false;
	}
	
	/// <summary>
	/// 检测玩家碰到
	/// </summary>
	/// <param name="other">Other.</param>
	private void OnTriggerEnter (Collider other)
	{
		triggerHandle(other,type);
	}
	
	private void triggerHandle (Collider other, ProperType type)
	{
		if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer) {
			if (!isTrigger) {
				this.isTrigger = true;
				switch (type) {
				case ProperType.Drumstick:
					if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer) {
						AIMgr.Instance.EnableAI (PlayerAI.AddMeat, ZombieType.ZombieNormal,Vector3.zero, true);
						Destroy (this.gameObject.transform.parent.gameObject, 0.1f);
						effectAfterTriggerProperty ();
					}
					break;
				case ProperType.Dun:
					if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer) {
						AIMgr.Instance.EnableAI (PlayerAI.Armor, ZombieType.ZombieNormal,Vector3.zero, true);
						Destroy (this.gameObject);
						effectAfterTriggerProperty ();
					}
					break;
				case ProperType.Magnet:
					if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer) {
						AIMgr.Instance.EnableAI (PlayerAI.Magnet, ZombieType.ZombieNormal,Vector3.zero, true);
						Destroy (this.gameObject.transform.parent.gameObject, 0.1f);
						effectAfterTriggerProperty ();
					}
					break;
				case ProperType.Medicine_Blue:
					if(other.tag == "Feibiao") {
						this.isTrigger = false;
						return ;
					}
					if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer) {
					AIMgr.Instance.EnableAI (PlayerAI.FastForward, ZombieType.ZombieNormal,Vector3.zero, true);
						Destroy (this.gameObject.transform.parent.gameObject, 0.1f);
					}
					break;
				case ProperType.Medicine_Green:
					if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer) {
						AIMgr.Instance.EnableAI (PlayerAI.ArmyGroup, ZombieType.ZombieNormal,Vector3.zero, true);
						Destroy (this.gameObject.transform.parent.gameObject, 0.1f);
						effectAfterTriggerProperty ("greeneffect");
                        SoundManager.Instance.PlayOneShot(EffectMusicType.Smook, 0);
					}
					break;
				case ProperType.RoastPig:
					if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer) {
						AIMgr.Instance.EnableAI (PlayerAI.Pork, ZombieType.ZombieNormal,Vector3.zero, true);
						Destroy (this.gameObject.transform.parent.gameObject, 0.1f);
						effectAfterTriggerProperty ();
					}
					break;
				case ProperType.Shoes:
					if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer) {
						AIMgr.Instance.EnableAI (PlayerAI.FastRun, ZombieType.ZombieNormal,Vector3.zero, true);
						Destroy (this.gameObject.transform.parent.gameObject, 0.1f);
						effectAfterTriggerProperty ();
					}
					break;
				case ProperType.BaoXiang:
					if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer) {

						if( effectGO){

							GameObject go =  Instantiate( effectGO ) as GameObject;
							go.transform.parent = 	PlayerManager.Instance.CurrentPlayerinfo.transform;
							go.transform.localPosition = new Vector3(0,1,0);
							go.SetActive(true);
						}

						BoxReward.Instance.GetRandomReward();
					
						Destroy(this.gameObject.transform.parent.gameObject, 0.1f);
					}
					break;
				default:
					break;
				}
			}
		}
	}

	private void effectAfterTriggerProperty (string effectStr = null)
	{

		if(!string.IsNullOrEmpty(effectStr))
		{
			GameObject go = Instantiate(Resources.Load("SpecialEffects/"+effectStr))as GameObject;
			go.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
			if(effectStr=="greeneffect"){
				if(AIMgr.Instance.FastWingAI.enabled){
					go.transform.localPosition = new Vector3(0,0.5f,0);
				}else if(AIMgr.Instance.FastRollAI.enabled){
					go.transform.localPosition = new Vector3(0,0.2f,0);
				}else if(AIMgr.Instance.FastFowardAI.enabled || 
				   PlayerManager.Instance.GetFallowZombieCnt()<4
				   ||AIMgr.Instance.PoliceEnergeAI.enabled){
					go.transform.localPosition = new Vector3(0,0.09f,0);
				}else{
					go.transform.localPosition = new Vector3(0,0.09f,-0.7f);
				}
		      }else{
				go.transform.localPosition = new Vector3(0,0.5f,0);
			}
			go.transform.localScale = Vector3.one *0.18f;
			go.SetActive(true);
		}
	}
#endregion
}
