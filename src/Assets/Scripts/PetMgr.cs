/*
 * Keeps one spawned pet model at a time: EnablePet destroys the previous instance, clones the
 * prefab for the requested type, and places it under the given parent with unit scale and no
 * rotation. It then hides that parent.
 */
using UnityEngine;

public class PetMgr : MonoBehaviour 
{
	public static PetMgr Instance;

	public GameObject PetBathtub;
	public GameObject PetCar;
	public GameObject PetSleigh;

	private PetType _CurrentType;
	private GameObject _CurrentPetObj;

	void Awake()
	{
		Instance = this;
	}

	public void EnablePet(Transform PetParent,PetType type = PetType.Bathtub)
	{
		Debug.LogError("type||"+type);
		_CurrentType = type;


		if(_CurrentPetObj != null)
		{
			Destroy(_CurrentPetObj);
		}
		switch(type)
		{
			case PetType.Bathtub:
				_CurrentPetObj = Instantiate(PetBathtub) as GameObject;
			break;
			case PetType.Car:
				_CurrentPetObj = Instantiate(PetCar) as GameObject;
			break; 				
			case PetType.Sleigh:
				_CurrentPetObj = Instantiate(PetSleigh) as GameObject;
			break;
		}
		_CurrentPetObj.transform.parent = PetParent;
		_CurrentPetObj.transform.localScale = Vector3.one;
		_CurrentPetObj.transform.localRotation = Quaternion.identity;

		// The parent is deactivated, so the new pet stays hidden until other code activates it.
		PetParent.gameObject.SetActive(false);
	} 	  
		

} 
