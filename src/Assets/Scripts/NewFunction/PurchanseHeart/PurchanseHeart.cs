/*
 * Runs the heart purchase popup. When the player has at least 5 hearts it shows the "enough" view;
 * otherwise it shows the purchase view. Each show path stops running coroutines and resets the
 * alpha tween. Quit plays that tween and hides everything 2 seconds later. A successful payment
 * fills hearts to max and switches to the "enough" view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PurchanseHeart : MonoBehaviour
{
	public static PurchanseHeart Instance;

	public GameObject mRoot;

	public GameObject mHeartEnough;

	public GameObject mPurchase;

	public TweenAlpha Ta;

	private void Awake()
	{
		Instance = this;
	}

	public void ShowHeartEnough()
	{
		mRoot.SetActive(true);
		mHeartEnough.SetActive(true);
		mPurchase.SetActive(false);
		// Stopping coroutines cancels a pending delayForDisable. Without it, an earlier Quit would
		// hide the panel that was just opened.
		StopAllCoroutines();
		Ta.ResetToBeginning();
	}

	public void ShowPurchaseUI()
	{
		if (PlayerDataMgr.PlayerHearts >= 5)
		{
			mRoot.SetActive(true);
			mHeartEnough.SetActive(true);
			mPurchase.SetActive(false);
			StopAllCoroutines();
			Ta.ResetToBeginning();
		}
		else
		{
			mRoot.SetActive(true);
			mHeartEnough.SetActive(false);
			mPurchase.SetActive(true);
			StopAllCoroutines();
			Ta.ResetToBeginning();
		}
	}

	public void Quit()
	{
		StartCoroutine("delayForDisable");
	}

	private void DisActiveThis()
	{
	}

	private IEnumerator delayForDisable()
	{
		Ta.ResetToBeginning();
		Ta.PlayForward();
		yield return new WaitForSeconds(2f);
		mRoot.SetActive(false);
		mHeartEnough.SetActive(false);
		mPurchase.SetActive(false);
	}

	public void Purchase()
	{
		// The result arrives later; PurchaseSucceed is expected to run once the payment completes.
		PayMgr.Instance.StartPay(ProductNameType.AddEnoughLove);
	}

	public void PurchaseSucceed()
	{
		OfflineReward.Instance.AddHeartToMax();
		mRoot.SetActive(true);
		mHeartEnough.SetActive(true);
		mPurchase.SetActive(false);
		StopAllCoroutines();
		Ta.ResetToBeginning();
	}
}
