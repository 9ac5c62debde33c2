/*
 * Shows the one cave connector that matches the current scene each time the object is enabled.
 * EnableCave hides all four connectors and then shows the one for Id 1 to 4; any other Id leaves
 * all hidden.
 */
using UnityEngine;

public class caveCtr :MonoBehaviour
{
    public GameObject MudiTiCity;
    public GameObject CityToDesert;
    public GameObject DesertToIce;
    public GameObject IceToIMD;
    
    void DisActiveAll()
    {
        MudiTiCity.SetActive(false);
        CityToDesert.SetActive(false);
        DesertToIce.SetActive(false);
        IceToIMD.SetActive(false);
        
    }
    void OnEnable()
    {
        // Scenes other than these four skip EnableCave, so the connectors keep whatever state they
        // already had.
        switch (CellSceneMgr.Instance.mCurrentScene)
        {
            case SceneType.MOUNT:
                EnableCave(2);  // city-->Desert
                break;
            case SceneType.RESIDENTIAL:
                EnableCave(1);  //  Mudi-->City
                break;
            case SceneType.Iceland:
                EnableCave(3);  // Desert-->Isleand
                break;
            case SceneType.FOREST:
                EnableCave(4);  // Isleand-->IDM
                break;
        }
    }

    public void EnableCave(int Id)
    {
        DisActiveAll();
        switch (Id)
        {
            case 1:
                MudiTiCity.SetActive(true);
                break;
            case 2:
                CityToDesert.SetActive(true);
                break;
            case 3:
                DesertToIce.SetActive(true);
                break;
            case 4:
                IceToIMD.SetActive(true);
                break;
        }
    }
}
