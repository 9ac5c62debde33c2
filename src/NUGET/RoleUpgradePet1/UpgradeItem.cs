/*
 * Holds inspector references to one upgrade entry's labels and level slider, with no behaviour.
 */
using UnityEngine;
public class UpgradeItem : MonoBehaviour {

    public UILabel NameLab;
    public UILabel LevelLab;
    public UISlider LevelSlider;
    public UILabel PlayerHeartLab;
    public UILabel ZombieMaxLab;
    public UILabel RoleInfoLab;
}
