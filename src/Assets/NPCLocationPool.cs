using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each call passes straight through to ReadNpcInfo.Instance, with no caching or null checks.
/// </summary>
public class NPCLocationPool : MonoBehaviour
{
	public static NPCLocationPool Instance;

	private void Awake()
	{
		// The last instance to run Awake wins. Callers from OnEnable rely on this having run
		// first.
		Instance = this;
	}

	/// <summary>
	/// 获取任意类型
	/// </summary>
	/// <param name="Level">游戏等级</param>
	/// <param name="type">场景类型</param>
	/// <returns>返回随机的NPC字典数据</returns>
	public Dictionary<string, object> RandomGetLevelForm(int Level, SceneType type)
	{
		return ReadNpcInfo.Instance.RandomGetLevelForm(Level, type);
	}

	/// <summary>
	/// 获取任意关卡的挑战数据
	/// </summary>
	/// <param name="type">需要挑战的场景类型</param>
	/// <returns></returns>
	public Dictionary<string, object> GetChallengeFromSeq(SceneType type)
	{
		return ReadNpcInfo.Instance.GetchallengeForm(type);
	}

	/// <summary>
	/// 随机获取BOSS字典
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public Dictionary<string, object> RandomGetBossForm(SceneType type)
	{
		// Uses the one-argument overload, unlike RandomGetLevelForm.
		return ReadNpcInfo.Instance.RandomGetLevelForm(type);
	}

	/// <summary>
	/// 从字典抽取位置数据
	/// </summary>
	/// <param name="p_Form"></param>
	/// <returns></returns>
	public List<object> GetNPCPositionData(Dictionary<string, object> p_Form)
	{
		return ReadNpcInfo.Instance.GetPosFromForm(p_Form);
	}

	/// <summary>
	/// 从字典抽去NPC类型
	/// </summary>
	/// <param name="p_Form"></param>
	/// <returns></returns>
	public List<object> GetNPCTypeData(Dictionary<string, object> p_Form)
	{
		return ReadNpcInfo.Instance.GetTypeFromForm(p_Form);
	}
}
