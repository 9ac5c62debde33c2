/*
 * Shows one of two missile meshes and plays its matching clip. Each explosion method moves its
 * effect under the game manager, hides both meshes and plays a bomb sound.
 */
using UnityEngine;

public class PCMissileCtr : MonoBehaviour {
	
	public Animation PcMissileAnim;
	
	public GameObject ExporeEff;
	public GameObject ExporeEff2;
	public GameObject MissileObj1;
	public GameObject MissileObj2;
	
	public void ShowLeftAnim(){
		MissileObj1.SetActive(true);
		MissileObj2.SetActive(false);
		PcMissileAnim.Play("PCMissile1");
	}
	
	public void ShowRightAnim(){
		MissileObj1.SetActive(false);
		MissileObj2.SetActive(true);
		PcMissileAnim.Play("PCMissile2");
	}
	
	public void MissileExpore1(){
		ExporeEff.SetActive(true);
		// Reparenting stops the effect from moving with the animated missile.
		ExporeEff.transform.parent = GameManger.Instance.transform;
		MissileObj1.SetActive(false);
		MissileObj2.SetActive(false);
		SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect,0);
	}
	
	public void MissileExpore2(){
		ExporeEff2.SetActive(true);
		ExporeEff2.transform.parent = GameManger.Instance.transform;
		MissileObj1.SetActive(false);
		MissileObj2.SetActive(false);
		SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect,0);
	}
}
