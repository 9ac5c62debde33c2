/*
 * Shows and hides the power button bar. MoveToBeSeen activates it and resets the cooldown of every
 * listed skill and of the JieliSkillArray entries. The tutorial variant also switches JieliSkill
 * to its normal skill and shows a pointing finger, which HideTutorialPower removes.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerUIMove : MonoBehaviour
{
	public static PowerUIMove Instance;

	[SerializeField]
	private List<SkillItem> skillItemList;

	[SerializeField]
	private GameObject PowerRoot;

	[SerializeField]
	public GameObject TTPowerFinger;

	[SerializeField]
	private Vector3 targetPosVec = Vector3.zero;

	private Vector3 startPosVec = new Vector3(0f, -140f, 0f);

	[SerializeField]
	private float strength = 6f;

	[SerializeField]
	private SkillItem[] JieliSkillArray = new SkillItem[3];

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
	}

	public void MoveToBeSeen()
	{
		PowerRoot.SetActive(true);
		for (int i = 0; i < skillItemList.Count; i++)
		{
			// Each entry in both collections must be assigned; an empty slot in the three-element
			// array makes ResetCD throw.
			skillItemList[i].ResetCD();
		}
		for (int j = 0; j < JieliSkillArray.Length; j++)
		{
			JieliSkillArray[j].ResetCD();
		}
	}

	public void MoveToNoSeen()
	{
		PowerRoot.SetActive(false);
	}

	public void ResetToStartState()
	{
		PowerRoot.SetActive(false);
	}

	public void ShowTutorialPower()
	{
		Debug.LogError("Show Power-----------!TTTTTT");
		MoveToBeSeen();
		JieliSkill.Instance.ChangeToNormalSkill();
		TTPowerFinger.SetActive(true);
	}

	public void HideTutorialPower()
	{
		TTPowerFinger.SetActive(false);
	}
}
