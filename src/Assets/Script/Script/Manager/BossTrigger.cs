using UnityEngine;

// The boss gate NpcLoadMgrMD lays on the road once a biome's distance is run (BossMgr.Bosstrigger): the player passing it brings the boss on (the challenge mode's own in turn).
public class BossTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != GameLayer.PlayerLayer || CellSceneMgr.BossTrans != 0)
            return;
        CellSceneMgr.BossTrans = 1;
        if (MainMenu.Instance._CurrentModel == GameMode.BOSS)
            ChangleBossMgr.Instance.ShowBoss();
        else
            BossMgr.Instance.ShowBoss();
    }
}
