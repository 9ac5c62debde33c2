/*
 * Pet quick-select panel: ShowFastPet opens it and pauses the game, and the Buy methods act on one
 * of three pets through RolePetDataMgr and then relabel the buttons. Quit fades the panel, spawns
 * the chosen pet and resumes play. Quit adds evt to the TweenAlpha's onFinished, so HideUI
 * deactivates the root once the fade ends. ShowFastPet clears that list, so each open/close cycle
 * carries one callback.
 */
using UnityEngine;
public class FastPet : MonoBehaviour
{
    public static FastPet Instance;

    public GameObject mRoot;
    public TweenAlpha _Ta;

    EventDelegate evt = new EventDelegate();

	[SerializeField]
	private UILabel PetCar;
	[SerializeField]
	private UILabel PetYG;
	[SerializeField]
	private UILabel PetLc;
    
	[SerializeField]
	private UISprite PetCarBtn;
	[SerializeField]
	private UISprite PetYGBtn;
	[SerializeField]
	private UISprite PetLcBtn;
	[SerializeField]
	private UIButton PetCarB;
	[SerializeField]
	private UIButton PetLcB;
	[SerializeField]
	private UIButton PetYgB;
 

    void Start()
    {
        // Instance is set in Start, so it stays null until this component's first Start has run.
        Instance = this;

        evt.target = this;

        evt.methodName = "HideUI";
    }

    public void ShowFastPet()
    {
        mRoot.SetActive(true);
        _Ta.ResetToBeginning();

        _Ta.enabled = false;

        _Ta.onFinished.Clear();

        Time.timeScale = 0f;

        Debug.LogError("Stop222222233333333333!!!!!!!!!!!!!!!!!!");

        GameManger._CurrentGameState = GameState.GamePause;

	}
	public void BuyLc()
	{
		RolePetDataMgr.Instance.PetThreeDo ();
		FreshBtnLabel ();
	}
	public void BuyCar()
	{
		RolePetDataMgr.Instance.PetOneDo ();
		FreshBtnLabel ();
	}
	public void BuyYG()
	{
		RolePetDataMgr.Instance.PetTwoDo ();
		FreshBtnLabel ();
	}


	/// <summary>
	/// 刷新button的文本
	/// </summary>
	private void FreshBtnLabel(){

		// Two passes. First, every pet whose active state is true gets the plain label and the
		// sjaj1 sprite. Then the current pet is overwritten with the in-use label and the sjaj
		// sprite, so the current pet always wins.
		if (PlayerDataMgr.Instance.GetCurrentPetActiveState (PetAnimalType.Two)) { 
			PetYG.text="使用";
			PetYGBtn.spriteName = "sjaj1";
			PetYgB.normalSprite ="sjaj1";
		}
		if (PlayerDataMgr.Instance.GetCurrentPetActiveState (PetAnimalType.One)) {
			PetCar.text="使用"; 
			PetCarBtn.spriteName = "sjaj1";
			PetCarB.normalSprite ="sjaj1";
		}
		if (PlayerDataMgr.Instance.GetCurrentPetActiveState (PetAnimalType.Three)) {
			PetLc.text="使用";
			PetLcBtn.spriteName = "sjaj1";
			PetLcB.normalSprite ="sjaj1";
		}

			PetAnimalType type = PlayerDataMgr.Instance.GetCurrentPetType ();
			switch (type) {

				case PetAnimalType.One:
				PetCar.text="使用中";
				PetCarBtn.spriteName="sjaj";
				PetCarB.normalSprite ="sjaj";
				break;
				case PetAnimalType.Two:
				PetYG.text="使用中";
				PetYGBtn.spriteName="sjaj";
				PetYgB.normalSprite ="sjaj";
				break;
				case PetAnimalType.Three:
				PetLc.text="使用中";
				PetLcBtn.spriteName="sjaj";
				PetLcB.normalSprite ="sjaj";
				break;
			default:
				break;
			}

        Debug.LogError("LPetType=" +type);

	}

	public void Quit()
    {

        _Ta.ResetToBeginning();
        _Ta.onFinished.Add(evt);
        _Ta.PlayForward();

        PetAnimalType type = PlayerDataMgr.Instance.GetCurrentPetType ();

		// Default means no pet is chosen. Otherwise the value is cast to PetType and the pet is
		// placed under the player's PetParent.
		if (type != PetAnimalType.Default) {
			PetMgr.Instance.EnablePet (PlayerManager.Instance.CurrentPlayerinfo.PetParent.transform, (PetType)type);
            //骑乘点击事件的开启
            BLLMove.Instance.EnableRide();
			
		}


        LocalPauseCtr.Instance.Continue();

        if (TutorialMgr.Instance.IsTutorial) {
			PlayerCtr.Instance.ForwardSpeed = 70;

		}
	}
	private void HideUI(){
		mRoot.SetActive (false);
	}
}
