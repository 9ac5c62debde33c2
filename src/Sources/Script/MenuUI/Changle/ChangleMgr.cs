/*
 * Runs the challenge-mode selection screen. Each mode method stores its ChangleMode and picks a
 * scene by setting MainMenu.Instance.CurrentSelectSceneType and rotating CellMgr's StartPt.
 * ShowChangleModeUI applies gold mode with the Iceland scene, shows the root and starts the boss
 * challenge straight away. back and ExitChangleSelectUI hide the screen and return to the home UI.
 */
using UnityEngine;

public class ChangleMgr : MonoBehaviour
{
    public static ChangleMgr Instance;

    public GameObject RootObj;

    public ChangleMode _CurrentMode;

    public System.Collections.Generic.List<GameObject> ChoseTaglist = new System.Collections.Generic.List<GameObject>();
   
    void Start()
    {
        Instance = this;
    }

    public void ShowChangleModeUI()
    {
        GodeMode();
       RootObj.SetActive(true);
       ChangleBossMgr.Instance.startChangle();
    }

    public void ExitChangleSelectUI()
    {
        RootObj.SetActive(false);
        MainMenu.Instance.BackHomeUI();
    }



    public void GodeMode()
    {
        _CurrentMode = ChangleMode.Gold;
        int v = UnityEngine.Random.Range(0, 100) % 2;
        if (v == 0)
        {
            SelectIce();
        }
        else
        {
            SelectIce();
        }       

    }

    public void GemsMode()
    {
        _CurrentMode = ChangleMode.Gems;
        SelectCity();
    }

    public void CloseChangleSelectUI()
    {
        RootObj.SetActive(false);
    }

    /// <summary>
    /// City turns StartPt 180 degrees about Y while Iceland resets it to 0, so the start direction
    /// follows whichever select method ran last.
    /// </summary>
    public void SelectCity()
    {
        MainMenu.Instance.CurrentSelectSceneType = UnlockSceneType.City;
        CellMgr.Instance.StartPt.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
    }

  

  
    public void SelectIce()
    {
        MainMenu.Instance.CurrentSelectSceneType = UnlockSceneType.Iceland;
        CellMgr.Instance.StartPt.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }

    public void Next()
    {
        MainMenu.Instance.Tiaozhan();
    }
    /// <summary>
    /// Besides leaving through ExitChangleSelectUI, it shows the main menu's challenge button and
    /// zombie display again.
    /// </summary>
    public void back()
    {
        ExitChangleSelectUI();
        MainMenu.Instance.CGandTiaozhanBtnObj.SetActive(true);
        MainMenu.Instance.ZombieShowObj.SetActive(true);
    }
    

}
