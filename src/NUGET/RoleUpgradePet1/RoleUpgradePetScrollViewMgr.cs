/*
 * Switches the role, upgrade and pet tabs. Each Display method hides all three scroll views and
 * sliders, shows one pair, refreshes the role or pet use state through RoleUpgradePetDataMgr where
 * needed, resets the slider, and re-positions the scroll view found under the shown object.
 */
using UnityEngine;


public class RoleUpgradePetScrollViewMgr : MonoBehaviour 
{
	public static RoleUpgradePetScrollViewMgr Instance;
	[SerializeField]
	private GameObject scrollViewRoleObj;
	[SerializeField]
	private GameObject scrollViewUpgradeObj;
	[SerializeField]
	private GameObject scrollViewPetObj;

	[SerializeField]
	private UISlider roleSlider;
	[SerializeField]
	private UISlider upgradeSlider;
	[SerializeField]
	private UISlider petSlider;

	/// <summary>
	/// Holds only the last scroll view found by updateScrollViewPosition.
	/// </summary>
	private UIScrollView scrollView;


	void Awake()
	{
		Instance = this;
	}
    /// <summary>
    /// 显示角色界面具体事件
    /// </summary>
	public void DisplayScrollViewRole()
	{
		// Everything is hidden first, so exactly one scroll view and one slider remain active
		// afterwards.
		closeAllScrollView();
		closeAllSlider();
		scrollViewRoleObj.SetActive(true);
		roleSlider.gameObject.SetActive(true);
		//检查是否可以升级
		RoleUpgradePetDataMgr.Instance.ChangeRoleUseState();
		
		resetSliderValue(RoleUpgradePetSliderType.RoleSliderType);
		updateScrollViewPosition(scrollViewRoleObj);
	}
	/// <summary>
	/// 显示更新界面具体事件 
	/// </summary>
	public void DisplayScrollViewUpgrade()
	{
		closeAllScrollView();
		closeAllSlider();
		scrollViewUpgradeObj.SetActive(true);
		upgradeSlider.gameObject.SetActive(true);

		resetSliderValue(RoleUpgradePetSliderType.UpgradeSliderType);
		updateScrollViewPosition(scrollViewUpgradeObj);
	}

	/// <summary>
	/// 显示宠物界面具体事件
	/// </summary>
	public void DisplayScrollViewPet()
	{
		closeAllScrollView();
		closeAllSlider();
		scrollViewPetObj.SetActive(true);
		petSlider.gameObject.SetActive(true);

        //宠物界面激活检查对应的角色是否解锁并升级好宠物的属性
        RoleUpgradePetDataMgr.Instance.ChangePetUseState();
		resetSliderValue(RoleUpgradePetSliderType.PetSliderType);
		updateScrollViewPosition(scrollViewPetObj);
	}

	/// <summary>
	/// 关闭所有的界面
	/// </summary>
	private void closeAllScrollView()
	{
		if (scrollViewRoleObj.activeSelf)
		{
			scrollViewRoleObj.SetActive(false);
		}

		if (scrollViewUpgradeObj.activeSelf)
		{
			scrollViewUpgradeObj.SetActive(false);
		}

		if (scrollViewPetObj.activeSelf)
		{
			scrollViewPetObj.SetActive(false);
		}
	}

	/// <summary>
	/// 关闭所有的滑动条
	/// </summary>
	private void closeAllSlider()
	{
		if (roleSlider.gameObject.activeSelf)
		{
			roleSlider.gameObject.SetActive(false);
		}

		if (upgradeSlider.gameObject.activeSelf)
		{
			upgradeSlider.gameObject.SetActive(false);
		}

		if (petSlider.gameObject.activeSelf)
		{
			petSlider.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 更新scrollView位置
	/// </summary>
	/// <param name="obj"></param>
	public void updateScrollViewPosition(GameObject obj)
	{
		// GetComponentInChildren skips inactive children, which is why the panel is activated
		// before this call; if none is found, nothing happens.
		scrollView = obj.GetComponentInChildren<UIScrollView>();
		if (scrollView)
		{
			scrollView.UpdatePosition();
		}
	}

	/// <summary>
	/// 重置滑动条值
	/// </summary>
	/// <param name="type"></param>
	private void resetSliderValue(RoleUpgradePetSliderType type)
	{
		// A type outside the three cases leaves slider null, and the assignments below would then
		// throw.
		UISlider slider = null;
		switch (type)
		{
			case RoleUpgradePetSliderType.RoleSliderType:
				slider = roleSlider;
				break;
			case RoleUpgradePetSliderType.UpgradeSliderType:
				slider = upgradeSlider;
				break;
			case RoleUpgradePetSliderType.PetSliderType:
				slider = petSlider;
				break;
			default:
				break;
		}
		if (type == RoleUpgradePetSliderType.RoleSliderType)
		{
			Characters role = PlayerDataMgr.Instance.GetCurrentUseRole();
			// Normal, Peri and Police put the role slider at 0, and Qing and Jackson at 1. Any
			// other character leaves the slider where it was.
			switch (role)
			{
				case Characters.Normal:
					slider.value = 0f;
					break;
				case Characters.Peri:
					slider.value = 0f;
					break;
				case Characters.Police:
					slider.value = 0f;
					break;
				case Characters.Qing:
					slider.value = 1;
					break;
				case Characters.Jackson:
					slider.value = 1;
					break;
				default:
					break;
			}
		}
		else
		{
			slider.value = 0f;
		}
	}
}
