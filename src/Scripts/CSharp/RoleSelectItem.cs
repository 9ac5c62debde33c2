/*
 * One card in the character carousel, reacting to the DisActiveBack, ActiveBack and ShowPlayerInfo
 * messages. ShowPlayerInfo records the character id, chooses between the unlock and level-up
 * buttons, and fills the star row and stat labels from PlayerLevelMgr's level data. For an
 * unlocked character it also pushes that data into game settings. showUpgrade and ShowUnlock later
 * use the recorded id to open their panels.
 */
using UnityEngine;
public class RoleSelectItem : MonoBehaviour
{

    public UILabel mNameLabel;
    public UILabel mTiNengLabel;
    public UILabel mJiangshiDuxingLabel;
    public UILabel mMaxInfectLabel;
    public UISprite Back;

    //本身的Id
    private Characters _tempId;

    //解锁按钮 升级按钮
    public GameObject UnlockBtnObj;
    public GameObject LevelUpBtnObj;

    //等级图片
    public UISprite[] LevelSprite = new UISprite[5]{ null, null, null, null, null };

    public string LeveActName = "xing1";
    public string LeveDisActName = "xing2";

    public void DisActiveBack()
    {

        // Forward plays both tweens for an unfocused card; ActiveBack reverses them for the
        // centered one.
        Back.GetComponent<TweenColor>().PlayForward();
        gameObject.GetComponent<TweenScale>().PlayForward();
    }
    public void ActiveBack()
    {
        Back.GetComponent<TweenColor>().PlayReverse();
        gameObject.GetComponent<TweenScale>().PlayReverse();
    }



    //显示角色信息
    public void ShowPlayerInfo(Characters Id)
    {
        bool CharacterState = PlayerDataMgr.Instance.CheckCharacterIfLock(Id);
        // A false result shows the unlock button. A true one shows level-up and also makes this
        // character the current player.
        if (!CharacterState)
        {

            UnlockBtnObj.SetActive(true);
            LevelUpBtnObj.SetActive(false);


        }
        else
        {

            UnlockBtnObj.SetActive(false);
            LevelUpBtnObj.SetActive(true);
            PlayerManager.Instance.CurrentPlayer = Id;
        }

        _tempId = Id;
        int CurrentPalyerLevel = PlayerLevelMgr.Instance.GetCurrentPlayerLevel();
        LevelSpriteShow(CurrentPalyerLevel);




        //升级所需数值和 技能属性数值
        LevelData LevelDataInfo = new LevelData();


        Debug.LogError("_tempId =----" + _tempId.ToString());
        bool Ret = PlayerLevelMgr.Instance.GetLevelData(ref LevelDataInfo, CurrentPalyerLevel, _tempId);

        if (Ret)
        {

            mTiNengLabel.text = LevelDataInfo.TiNeng.ToString();
            mMaxInfectLabel.text = LevelDataInfo.MaxInfect.ToString();


            // Only an unlocked character changes the zombie cap and the score bonus used in play.
            if (CharacterState)
            {
                AIMgr.MaxZombie = LevelDataInfo.MaxInfect;

                PlayerManager.ScoreAddtive = LevelDataInfo.ScoreAdd;
            }



        }





    }


    private void LevelSpriteShow(int Level)
    {

        // Levels outside 1 to 5 leave the stars untouched. Level 3, for example, sets slots 0 to 2
        // to the active sprite and slots 3 and 4 to the inactive one.
        if (Level < 1 || Level > 5)
            return;
        for (int i = 0; i < Level; i++)
        {

            LevelSprite[i].spriteName = LeveActName;
        }
        if (Level < 5)
        {
            for (int i = Level; i < 5; i++)
            {
                LevelSprite[i].spriteName = LeveDisActName;

            }
        }



    }


    public void showUpgrade()
    {
        //角色等级的数值和 对应的所需数值
        int CurrentPalyerLevel = PlayerLevelMgr.Instance.GetCurrentPlayerLevel();
        LevelData LevelDataInfo = new LevelData();
        // The level data is fetched only as a check; UpgradeMgr receives an UpgradeCost holding
        // just the level.
        bool Ret = PlayerLevelMgr.Instance.GetLevelData(ref LevelDataInfo, CurrentPalyerLevel, _tempId);
        if (Ret)
        {
            UpgradeCost up = new UpgradeCost();
            up.Level = CurrentPalyerLevel;
            UpgradeMgr.Instance.ShowUpGrade(up, _tempId);         
     
        }
        else
        {
            PersonalLog.LogError("showUpgrade Error||Ret=false");
            return;
        }






    }

    //解锁
    public void ShowUnlock()
    {
        int CurrentPalyerLevel = PlayerLevelMgr.Instance.GetCurrentPlayerLevel();
        // Level 5 or above is clamped to 4 before the lookup.
        if (CurrentPalyerLevel >= 5)
            CurrentPalyerLevel = 4;
        LevelData LevelDataInfo = new LevelData();
        bool Ret = PlayerLevelMgr.Instance.GetLevelData(ref LevelDataInfo, CurrentPalyerLevel, _tempId);
        if (Ret)
        {
            UnLock.Instance.ShowUnLock(new UpgradeCost(), _tempId);
        }
        else
        {
            PersonalLog.LogError("showUpgrade Error||Ret=false");
            return;
        }


    }





}
