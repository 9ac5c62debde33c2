/*
 * Click handler for one selection-screen button. It maps the serialized HintZombieType to the
 * matching Characters value, asks PlayerManager to switch to it, and logs the choice through the
 * error log. A type outside the four cases does nothing.
 */
using UnityEngine;

public class ZombieOpaction : MonoBehaviour {

    [SerializeField]
    HintZombieType zombieType;

	void OnClick () {
        switch (zombieType)
        {
            case HintZombieType.Jackson:
                PlayerManager.Instance.SwitchCharacter(Characters.Jackson);
                Debug.LogError("出现杰克逊僵尸！");
                break;
            case HintZombieType.Normal:
                PlayerManager.Instance.SwitchCharacter(Characters.Normal);
                Debug.LogError("出现正常僵尸！");
                break;
            case HintZombieType.Peri:
                PlayerManager.Instance.SwitchCharacter(Characters.Peri);
                Debug.LogError("出现美女僵尸！");
                break;
            case HintZombieType.Police:
                PlayerManager.Instance.SwitchCharacter(Characters.Police);
                Debug.LogError("出现警察僵尸！");
                break;
        }
	}
}
