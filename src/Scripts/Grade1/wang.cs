/*
 * ShowWang activates WangObj and WangCloth, sets CanMove and plays the ShotWang sound effect.
 * MerchShoot calls it through its ClothWang field.
 */
using UnityEngine;
using System.Collections.Generic;

public class wang : MonoBehaviour
{
    public Transform WangPosPt;
    public GameObject WangObj;
    bool CanMove;

    public GameObject WangCloth;

    public List<Transform> Pt;

    public GameObject PlayerWang;

    private  bool Showwang;

    public void ShowWang()
    {
        WangObj.SetActive(true);
        WangCloth.SetActive(true);
        CanMove = true;

		SoundManager.Instance.PlayOneShot(EffectMusicType.ShotWang);
    }
}
