/*
 * Handles an object entering this trigger, unless any of the fourteen AIMgr components below is
 * enabled. A player on PlayerLayer is sunk by a coroutine that lowers them, hides them and ends
 * the game. A zombie on ZombieLayer is sunk and costs the player 30 HP, shown with a damage popup
 * and sound. Either case raises AttackedNum.AttackedCnt at most once per trigger instance, guarded
 * by HasDamage.
 */
using UnityEngine;
using System.Collections;

public class SinkTrigger : MonoBehaviour
{

	/// <summary>
	/// Set once the first hit is counted, so later entries by a player or zombie do not raise
	/// AttackedCnt again.
	/// </summary>
	private bool HasDamage;

	// Use this for initialization
	void Start()
	{
		HasDamage = false;
	}

	private void OnTriggerEnter(Collider other)
	{
        // A single enabled mode among these fourteen makes the trigger ignore the collider
        // entirely, including the HP loss below.
        if (AIMgr.Instance.FastFowardAI.enabled || AIMgr.Instance.FastRollAI.enabled || AIMgr.Instance.DeathRunAI.enabled ||
            AIMgr.Instance.FastWingAI.enabled || AIMgr.Instance.FastRun.enabled || AIMgr.Instance.PoliceEnergeAI.enabled ||
            AIMgr.Instance.AXMEnergeAI.enabled || AIMgr.Instance.STEnergeAI.enabled || AIMgr.Instance.QingEnergeAI.enabled ||
            AIMgr.Instance.GuiEnergeAI.enabled || AIMgr.Instance.Rainbow.enabled || AIMgr.Instance.UnderRunAI.enabled ||
            AIMgr.Instance.MultiBodyAI.enabled || AIMgr.Instance.FeibiaoAI.enabled)
            return;

		if (other.gameObject.layer == GameLayer.PlayerLayer)
		{
            PlayerSink();
			if (!HasDamage)
			{
				AttackedNum.AttackedCnt++;
				HasDamage = true;
			}
		}
		else if (other.gameObject.layer == GameLayer.ZombieLayer)
		{
		    var zombieDie = other.gameObject.GetComponent<ZombieDie>();
            // A zombie without ZombieDie, or one already dead, is not sunk, but the 30 HP loss
            // below still applies.
            if (zombieDie && !zombieDie.CheckIfZombieHasDie())
            {
                zombieDie.SinkZombie(transform);
            }
            PlayerHPMgr.Instance.ReduceHp(30);

            UIMgr.Instance.ShowZombieDamage(this.transform.position, 30f, false);
            SoundManager.Instance.PlayOneShot(EffectMusicType.PlayerDie, 0);

            if (!HasDamage)
            {
                AttackedNum.AttackedCnt++;
                HasDamage = true;
            }
		}
	}



	private void PlayerSink()
	{
		// The coroutine is started by its string name, so renaming PlayerSinkAnim breaks this at
		// run time rather than at compile time.
		StartCoroutine("PlayerSinkAnim");

	}

	IEnumerator PlayerSinkAnim()
	{
		if (TouchScreen.ZombieClose != -1)
		{
			HPAndRMove.Instance.OpenAndColse();
		}

		Debug.LogError("Sink Player-----------------------------------");

		PlayerManager.Instance.CurrentPlayerinfo.Thpctr.FixedY = false;
		PlayerManager.Instance.CurrentPlayerinfo.ThpCam.enabled = false;
		
		float startTime = 0;
		PlayerManager.Instance.ForceChangeSpeed = true;
		PlayerCtr.Instance.PlayerCanMove = false;
		PlayerCtr.Instance.ForwardSpeed = 0f;

		yield return new WaitForSeconds(0.1f);
		// Each frame moves the player down by 30 units per second of frame time, so the 0.5 second
		// loop sinks them about 15 units before they are hidden.
		while (startTime < .5f)
		{

			yield return 1;

			startTime += Time.deltaTime;

			PlayerManager.Instance.CurrentPlayerinfo.transform.Translate(Vector3.up * Time.deltaTime * (-60f / 2f));

		}
		PlayerManager.Instance.CurrentPlayerinfo.transform.gameObject.SetActive(false);

		

		// Restores the camera, FixedY and movement that were switched off at the start, then
		// switches to GameOver.
		PlayerManager.Instance.CurrentPlayerinfo.Thpctr.FixedY = true;
		PlayerManager.Instance.CurrentPlayerinfo.ThpCam.enabled = true;
		PlayerCtr.Instance.PlayerCanMove = true;
		GameManger.Instance.ChangeGameState(GameState.GameOver);

	}

	
}
