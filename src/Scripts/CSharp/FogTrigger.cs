/*
 * When a collider on the player or zombie layer enters this trigger, starts a sky and fog blend
 * chosen from the current scene: MOUNT to Desert, FOREST to Gemetery, RESIDENTIAL to City, Iceland
 * to Ice. Any other scene leaves the colors unchanged.
 */
using UnityEngine;

public class FogTrigger : MonoBehaviour {
	
	void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer)
        {
            switch (CellSceneMgr.Instance.mCurrentScene)
            {
                case SceneType.MOUNT:
                    FogAndSkyMgr.Instance.LerpToSky(SkyAndFogType.Desert);
                    break;

                case SceneType.FOREST:

                    FogAndSkyMgr.Instance.LerpToSky(SkyAndFogType.Gemetery);
                    break;

                case SceneType.RESIDENTIAL:

                    FogAndSkyMgr.Instance.LerpToSky(SkyAndFogType.City);

                    break;

                case SceneType.Iceland:
                    FogAndSkyMgr.Instance.LerpToSky(SkyAndFogType.Ice);
                    break;


            }
        }

    
	}




}
