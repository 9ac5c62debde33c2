using UnityEngine;

/// <summary>
/// Each method enables one player AI with the same fixed arguments (ZombieNormal, Vector3.zero,
/// true). Only the PlayerAI value differs.
/// </summary>
public class LocalAIMgr : MonoBehaviour {

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {	
	}	
	
	/// <summary>
	/// Enables the AI fast fro ward.
	/// </summary>
	public void EnableAIFastFroWard() {
		AIMgr.Instance.EnableAI(PlayerAI.FastForward, ZombieType.ZombieNormal, Vector3.zero, true);
	}
	
	/// <summary>
	/// Enables the AI armor.
	/// </summary>
	public void EnableAIArmor() {
		AIMgr.Instance.EnableAI(PlayerAI.Armor, ZombieType.ZombieNormal, Vector3.zero, true);
	}
	
	/// <summary>
	/// Enables the AI death run.
	/// </summary>
	public void EnableAIDeathRun() {
		AIMgr.Instance.EnableAI(PlayerAI.DeathRun, ZombieType.ZombieNormal, Vector3.zero, true);
	}
	
	/// <summary>
	/// Enables the strong AI.
	/// </summary>
	public void EnableStrongAI() {
		AIMgr.Instance.EnableAI(PlayerAI.Enstrong, ZombieType.ZombieNormal, Vector3.zero, true);
	}
	
	/// <summary>
	/// Enables the enlarge energe AI.
	/// </summary>
	public void EnableEnlargeEnergeAI() {
		AIMgr.Instance.EnableAI(PlayerAI.EnlargeEnerge, ZombieType.ZombieNormal, Vector3.zero, true);
	}
	
	/// <summary>
	/// Enables the add health AI.
	/// </summary>
	public void EnableAddHealthAI() {
		// AddMeat is the PlayerAI value that adds health.
		AIMgr.Instance.EnableAI(PlayerAI.AddMeat, ZombieType.ZombieNormal, Vector3.zero, true);
	}
	
	/// <summary>
	/// Enables the magnet.
	/// </summary>
	public void EnableMagnet() {
		AIMgr.Instance.EnableAI(PlayerAI.Magnet, ZombieType.ZombieNormal, Vector3.zero, true);
	}
}
