/*
 * Handles the relay to the Tortoise role. CanJieli checks that role's active state. Showjieli
 * raises side-move speed, and one frame later revives the player as the Turtle with the relay
 * skill, sets HasJieli and resumes the running state. A list of role types for random draws is
 * emptied on enable and by InitRoleActiveList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common.Tools;
using UnityEngine;
using Random = UnityEngine.Random;

public class JieliHint : MonoBehaviour
{
    public static JieliHint Instance;

    [SerializeField]
    private UISprite JieliHeroSprite;

    [SerializeField]
    private UILabel JieliLabel;

    [SerializeField]
    private GameObject jieliRoot;

    public bool HasJieli;


    private List<RoleType> ActiveRoleList = new List<RoleType>();

    private void Start()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        ActiveRoleList.Clear();
        HasJieli = false;
    }

    public void InitRoleActiveList()
    {
        HasJieli = false;
        ActiveRoleList.Clear();
    }


    public void ActiveJieliCharacter()
    {
        // Each call adds another entry, so repeated calls leave duplicates that weight the random
        // draw.
        ActiveRoleList.Add(RoleType.ChinaZombie);
    }

    private void RemoveFromList(RoleType type)
    {
        ActiveRoleList.Remove(type);
    }


    public RoleType GetRandomRoleType()
    {
        // The integer Random.Range excludes its upper bound, so id runs from 0 to Count - 1, and
        // the list must hold at least one entry.
        var id = Random.Range(0, ActiveRoleList.Count);
        Debug.LogError("ID ============" + id);
        return ActiveRoleList[id];
    }

    public bool CanJieli()
    {
        return PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Tortoise);
    }

    public void Showjieli()
    {
        PlayerSideMoveBash.moveSpeed = 50;
        StartCoroutine("ShowJieliProgress");
    }

    private IEnumerator ShowJieliProgress()
    {
        yield return 1;

        Debug.LogError("Show Jieli!");
        RoleUpgradePetDataMgr.Instance.useRole(RoleType.Tortoise);
        PlayerManager.Instance.ReviveWithPlayer(Characters.Turtle);
        JieliSkill.Instance.ChangeToJieliSkill();
        HasJieli = true;
        GameManger.Instance.ChangeGameState(GameState.GameRunning);
        UILT.Instance.InitEnergeNum();
    }

    private void showDot(int num)
    {
        // Shows the base text followed by num dots, from 0 to 3; other values keep the current
        // text.
        switch (num)
        {
            case 0:
                JieliLabel.text = "接力中";
                break;
            case 1:
                JieliLabel.text = "接力中.";
                break;
            case 2:
                JieliLabel.text = "接力中..";
                break;
            case 3:
                JieliLabel.text = "接力中...";
                break;
        }
    }
}
