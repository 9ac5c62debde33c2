/*
 * Drives the loading screen with two coroutines started together. ActiveGame instantiates every
 * listed prefab from Resources and parents UI prefabs to the anchor named by their UIInfo
 * position. It then caches two more prefab lists in a dictionary without instantiating them,
 * advancing the slider throughout. mLoading animates the label until LoadFinished is set, then
 * activates the loaded objects, initializes cells, destroys the loading root and starts sign-in.
 * LoadFinished is the only handshake between the two coroutines.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Per-scene distance values, kept as public static fields.
/// </summary>
public class SceneDis
{
    public static int Scene1Dis = 4500;
    public static int Scene2Dis = 5000;
    public static int Scene3Dis = 5000;
    public static int Scene4Dis = 5000;
}
public class Loading : MonoBehaviour
{
    public static Loading Instance = null;
    public UILabel LoadLable;
    public UILabel LoadPercentLable;
    public UISlider ProgressSlider;
    int cnt;
    public bool LoadFinished;
    GameObject[] Loadtemp;
    public string[] LoadFileName;
    public Transform LoadingSelf;
    public Camera Loadcam;
    public string[] LoadUIFileName;
    GameObject tempObj;
    float Percent;
    static int I;
    [SerializeField]
    private Transform UIPOS_MM;
    [SerializeField]
    private Transform UIPOS_BR;
    [SerializeField]
    private Transform UIPOS_BM;
    [SerializeField]
    private Transform UIPOS_TR;
    [SerializeField]
    private Transform UIPOS_TL;
    [SerializeField]
    private Transform UIPOS_BL;
    [SerializeField]
    private Transform UIPOS_RM;
    [SerializeField]
    private Transform UIPOS_LM;

    void Start()
    {
        Instance = this;
        StartLoad();
        StartCoroutine("mLoading");
        // Restores normal time so that the WaitForSeconds calls in both coroutines, which use
        // scaled time, cannot stall if the scene starts with timeScale 0.
        Time.timeScale = 1;
    }

    void StartLoad()
    {
        Percent = 0;
        StartCoroutine("ActiveGame");
    }
    /// <summary>
    /// Set to the number of plain prefabs, which is also the slot where the UI prefabs begin in
    /// Loadtemp.
    /// </summary>
    int StoreLoadIndex = -1;
    GameObject tempEGobj;


    IEnumerator ActiveGame()
    {
        Loadtemp = new GameObject[LoadFileName.Length + LoadUIFileName.Length];
        // Every loaded or cached item adds an equal share of progress. With 4 prefabs, 3 UI
        // prefabs and 2 plus 1 cached objects, each step adds 0.1, so the slider ends near 1.0.
        float detaLoadPercent = (float)(1.0 / (LoadFileName.Length + LoadUIFileName.Length + PreLoadObj.Length + PreLoadObj2.Length));
        string Path = "LoadPfb/";
        int index = 0;
        foreach (string Fname in LoadFileName)
        {
            string FullNamePath = Path + Fname;
            // A name that does not resolve makes Resources.Load return null, and the Instantiate
            // call then fails, so LoadFinished is never set.
            Loadtemp[index++] = Instantiate(Resources.Load(FullNamePath)) as GameObject;
            // The short wait spreads the instantiations over several frames, letting the slider
            // and label redraw between them.
            yield return new WaitForSeconds(0.01f);
            Percent += detaLoadPercent;
            ProgressSlider.value = Percent;
        }
        StoreLoadIndex = index;
        string path2 = "LoadPfb/UI/";
        foreach (string file in LoadUIFileName)
        {
            string FullNamePath = path2 + file;
            Loadtemp[index] = Instantiate(Resources.Load(FullNamePath)) as GameObject;
            // Every UI prefab needs a UIInfo component; without one, GetComponent returns null and
            // reading AttachPos throws.
            UIPOS pos = Loadtemp[index].gameObject.GetComponent<UIInfo>().AttachPos;
            // Keeps a reference to the entry-game UI, matched by its full resource path.
            if (FullNamePath == "LoadPfb/UI/EnterGameUI")
            {
                tempEGobj = Loadtemp[index];
            }
            // MR and ML map to the RM and LM anchors. A position without a case leaves the object
            // unparented at the scene root.
            switch (pos)
            {
                case UIPOS.MM:
                    {
                        Loadtemp[index].transform.parent = UIPOS_MM;
                        break;
                    }
                case UIPOS.BR:
                    {
                        Loadtemp[index].transform.parent = UIPOS_BR;
                        break;
                    }
                case UIPOS.BM:
                    {
                        Loadtemp[index].transform.parent = UIPOS_BM;
                        break;
                    }
                case UIPOS.TR:
                    {
                        Loadtemp[index].transform.parent = UIPOS_TR;
                        break;
                    }
                case UIPOS.TL:
                    {
                        Loadtemp[index].transform.parent = UIPOS_TL;
                        break;
                    }
                case UIPOS.BL:
                    {
                        Loadtemp[index].transform.parent = UIPOS_BL;
                        break;
                    }
                case UIPOS.MR:
                    {
                        Loadtemp[index].transform.parent = UIPOS_RM;
                        break;
                    }
                case UIPOS.ML:
                    {
                        Loadtemp[index].transform.parent = UIPOS_LM;
                        break;
                    }
            }
            // Scale and position are reset because assigning transform.parent keeps the world
            // transform, which would otherwise leave odd local values under the anchor.
            Loadtemp[index].transform.localScale = new Vector3(1, 1, 1);
            // The index advances only here, after the object has been placed.
            Loadtemp[index++].transform.localPosition = Vector3.zero;
            yield return 1;
            Percent += detaLoadPercent;
            ProgressSlider.value = Percent;
        }

        string ZombiePath = "LoadPfb/Zombie/";
        for (int I = 0; I < PreLoadObj.Length; I++)
        {
            // These prefabs are only loaded, not instantiated, and each is renamed to its list
            // name. A missing asset gives null, and the rename then throws.
            GameObject obj = Resources.Load(ZombiePath + PreLoadObj[I]) as GameObject;
            obj.name = PreLoadObj[I];
            // Dictionary.Add throws on a repeated key, so a name listed twice across PreLoadObj
            // and PreLoadObj2 stops loading.
            PreLoadDict.Add(PreLoadObj[I], obj);
            Percent += detaLoadPercent;
            ProgressSlider.value = Percent;
        }

        string UIPath = "LoadPfb/";
        for (int I = 0; I < PreLoadObj2.Length; I++)
        {
            GameObject obj = Resources.Load(UIPath + PreLoadObj2[I]) as GameObject;
            obj.name = PreLoadObj2[I];
            PreLoadDict.Add(PreLoadObj2[I], obj);
            Percent += detaLoadPercent;
            ProgressSlider.value = Percent;
        }

        LoadFinished = true;
        // Forces one garbage collection after all loading work is done.
        GC.Collect();
    }
    public string[] PreLoadObj;
    public string[] PreLoadObj2;
    private Dictionary<string, GameObject> PreLoadDict = new Dictionary<string, GameObject>();


    /// <summary>
    /// Returns the cached prefab listed under Key. It returns null for unknown names, or for names
    /// the loader has not reached yet.
    /// </summary>
    public GameObject GetPreLoadObj(string Key)
    {
        if (PreLoadDict.ContainsKey(Key))
        {
            return PreLoadDict[Key];
        }
        else
        {
            return null;
        }
    }

    public static bool LoadedShowFinished;

    /// <summary>
    /// Runs alongside ActiveGame, polling its LoadFinished flag every 0.2 seconds while cycling the
    /// label.
    /// </summary>
    IEnumerator mLoading()
    {
        while (!LoadFinished)
        {
            yield return new WaitForSeconds(0.2f);
            ShowLoadingDot();
        }

		// Goes through the loaded objects one per frame. An inactive object is switched on unless
		// its UIInfo has NeedActive false, in which case it stays off. Objects that are already
		// active are left as they are.
		foreach (GameObject obj in Loadtemp)
		{
			if(obj == null)
				continue;

			if (!obj.activeSelf)
			{
				if (obj.GetComponent<UIInfo>())
				{
                    if (obj.GetComponent<UIInfo>().NeedActive)
                    {
                        obj.SetActive(true);
                    }
                    else
                    {
                        obj.SetActive(false);
                    }

				}
				else
				{
					obj.SetActive(true);
				}

			}
			yield return 1;
		}

        // Cells are initialized only when a CellMgr instance exists.
        if (CellMgr.Instance != null)
        {
            CellMgr.Instance.InitCells();
        }

        yield return new WaitForSeconds(0.05f);
        // The flag is static, so it stays true after later scene loads.
        LoadedShowFinished = true;
        // Destroy takes effect later in the frame, so the loop below waits until Unity's null
        // check on LoadingSelf reports the object gone.
        Destroy(LoadingSelf.gameObject); 
        yield return 1;

        while (LoadingSelf != null)
        {
            yield return 1;
        }
        // Once the loading root is gone, it fetches the UI style, then after a short delay
        // initializes settings and signs in. A user-creation screen opens unless HasCreateUser is
        // the string "1".
        NetWorkMgr.Instance.GetUIStyle();
        yield return new WaitForSeconds(0.05f);
        
        Setting.Instance.Init(); 
        NetWorkMgr.Instance.SignIn();
        
		if (PlayerDataMgr.Instance.HasCreateUser != "1") {
						UserCreateMgr.Instance.OpenUserCreateUI ();
		}

        
    }

	/// <summary>
	/// Shows the loading text with zero to three trailing dots. cnt wraps through %4, so it runs 3,
	/// then 4, then 0.
	/// </summary>
	void ShowLoadingDot()
	{
		switch(cnt)
		{
		case 0:
			LoadLable.text = "加载资源";break;
		case 1:
			LoadLable.text = "加载资源.";break;
		case 2:
			LoadLable.text = "加载资源..";break;
		case 3:
			LoadLable.text = "加载资源...";break;
		}
		cnt++;
		cnt %=4;
    }
}
