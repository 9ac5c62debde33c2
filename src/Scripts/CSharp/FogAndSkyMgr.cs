/*
 * Sets the sky camera background and the global fog color for each environment type, either at
 * once (SetColor) or gradually (LerpToSky). LerpToSky writes the target sky and fog colors into
 * the shared TempColor array and starts LerpColor by name. Starting it by name is what lets
 * SetColor's StopAllCoroutines cancel a blend in progress.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;



public class FogAndSkyMgr : MonoBehaviour
{
    public static FogAndSkyMgr Instance;

    [SerializeField]
    private UnityEngine.Color FogColorCity;
    [SerializeField]
    private UnityEngine.Color FogColorDesert;
    [SerializeField]
    private UnityEngine.Color FogColorGemetery;	
    [SerializeField]
    private UnityEngine.Color FogColorIceLand;

    [SerializeField]
    private float LerpTime;
    [SerializeField]
    private UnityEngine.Camera SkyCam;
    [SerializeField]
    private UnityEngine.Color SkyColorCity;
    [SerializeField]
    private UnityEngine.Color SkyColorDesert;
    [SerializeField]
    private UnityEngine.Color SkyColorGemetery;
    [SerializeField]
    private UnityEngine.Color SkyColorIceLand;

    UnityEngine.Color[] TempColor = new UnityEngine.Color[2];


    void Awake()
    {
        Instance = this;

        Debug.LogError("fog Mgr  Name===================" + transform.name);
    }


    void OnEnable()
    {

    }



    public void SetColor(SkyAndFogType type)
    {

        // Cancels any running LerpColor so it cannot overwrite the colors set below.
        StopAllCoroutines();


        switch (type)
        {
            case SkyAndFogType.City:
                SkyCam.backgroundColor = SkyColorCity;
                RenderSettings.fogColor = FogColorCity;

                break;
            case SkyAndFogType.Desert:
                SkyCam.backgroundColor = SkyColorDesert;
                RenderSettings.fogColor = FogColorDesert;

                break;
            case SkyAndFogType.Gemetery:
                SkyCam.backgroundColor = SkyColorGemetery;
                RenderSettings.fogColor = FogColorGemetery;

                break;

            case SkyAndFogType.Ice:
                SkyCam.backgroundColor = SkyColorIceLand;
                RenderSettings.fogColor = FogColorIceLand;
                break;

        }

    }



    public void LerpToSky(SkyAndFogType type)
    {

        switch (type)
        {
            case SkyAndFogType.City:
                TempColor[0] = SkyColorCity;
                TempColor[1] = FogColorCity;

                break;
            case SkyAndFogType.Desert:
                TempColor[0] = SkyColorDesert;
                TempColor[1] = FogColorDesert;

                break;
            case SkyAndFogType.Gemetery:
                TempColor[0] = SkyColorGemetery;
                TempColor[1] = FogColorGemetery;

                break;

            case SkyAndFogType.Ice:
                TempColor[0] = SkyColorIceLand;
                TempColor[1] = FogColorIceLand;

                break;



        }


        // The coroutine holds the same TempColor array, so a later LerpToSky call changes the
        // targets of any blend still running.
        StartCoroutine("LerpColor", TempColor);
    }

    IEnumerator LerpColor(Color[] mtColor)
    {

        // WaitForSeconds and Time.deltaTime follow scaled time, so both the delay and the blend
        // stall while Time.timeScale is 0.
        yield return new WaitForSeconds(1f);



        float step = 0f;

        float LerpTime = 0.0f;



        // Runs for about 15 seconds of accumulated frame time. Each frame moves the colors a
        // fraction deltaTime of the remaining distance toward the target, e.g. about 1/60 per
        // frame at 60 fps. The colors therefore approach the target gradually rather than reaching
        // it at a fixed time.
        while (LerpTime < 15)
        {
            LerpTime += Time.deltaTime;

            step = Time.deltaTime;
            RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, mtColor[1], step);
            SkyCam.backgroundColor = Color.Lerp(SkyCam.backgroundColor, mtColor[0], step);

            yield return 1;

        }
        // Once the blend completes, both boss flags are cleared.
        CellSceneMgr.BossEnd = false;
        CellSceneMgr.BossStart = false;

    }



}
