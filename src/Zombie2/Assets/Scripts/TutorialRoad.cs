/*
 * Configures a tutorial road segment by showing at most one of eight child objects, chosen by a
 * TutorialRoadsType value passed to SetTutorialObj.
 */
using UnityEngine;

public class TutorialRoad : MonoBehaviour {
    public GameObject TutorialL;
    public GameObject TutorialR;
    public GameObject TutorialHM;
    public GameObject TutorialOpen;
    public GameObject TutorialClose;
    public GameObject TutorialPowerUp;
    public GameObject TutorialJump;
    public GameObject TutorialPet;
    void OnEnable()
    {
        
    }
  public void  SetTutorialObj(TutorialRoadsType type)
    {
        // Every object is hidden first, so a reused segment does not keep the previous step's
        // object. NormalRoad, WelcomRoad and any value without a case leave all eight hidden.
        TutorialL.SetActive(false);
        TutorialR.SetActive(false);
        TutorialHM.SetActive(false);
        TutorialOpen.SetActive(false);
        TutorialClose.SetActive(false);
        TutorialPowerUp.SetActive(false);
        TutorialJump.SetActive(false);
        TutorialPet.SetActive(false);
        switch (type)
        {
            case TutorialRoadsType.LA:

                TutorialL.SetActive(true);
                break;
            case TutorialRoadsType.RA:
                TutorialR.SetActive(true);

                break;
            case TutorialRoadsType.NormalRoad:
                break;
            case TutorialRoadsType.ZombieRoad:

                TutorialHM.SetActive(true);

                break;
            case TutorialRoadsType.WelcomRoad:
                break;
            // The pairing is crossed: TouchScreenRoad1 shows TutorialClose and TouchScreenRoad2
            // shows TutorialOpen, while ZombieRoad shows TutorialHM.
            case TutorialRoadsType.TouchScreenRoad1:
                TutorialClose.SetActive(true);
                break;
            case TutorialRoadsType.TouchScreenRoad2:
                TutorialOpen.SetActive(true);
                break;
            case TutorialRoadsType.PowerUpRoad:
                TutorialPowerUp.SetActive(true);
                break;
            case TutorialRoadsType.JumpRoad:
                TutorialJump.SetActive(true);

                break;
            case TutorialRoadsType.PetRoad:
                TutorialPet.SetActive(true);
                break;
        }
    }
}
