/*
 * One slot of the relay panel. InitJieLiItem binds it to a character and picks active or greyed
 * sprites by lock state. A click forwards to Revive, which asks every slot to show or hide its
 * outline.
 */
using UnityEngine;

public class ReviveItem : MonoBehaviour
{
    public UISprite LockSprite, ZombieTypeSprite, ZombieNameSprite;
    public GameObject OutLine;
    public string[] ZombieNameActive = new string[4];
    public string[] ZombieNameDisActive = new string[4];
    public string[] ZombieTypeActive = new string[4];
    public string[] ZombieTypeDisActive = new string[4];
    private Characters _Id;

    void OnEnable()
    {

    }
    
    //接力界面逻辑
    public void InitJieLiItem(Characters Id)
    {
        _Id = Id;
        bool Locked = PlayerManager.Instance.CheckLock(Id);
        // The sprite name arrays are indexed by the character's integer value, so that value must
        // fall within 0 to 3.
        if (Locked)
        {
            LockSprite.gameObject.SetActive(true);
            DisAbleItemTypeAndName(Id);
        }
        else
        {
            LockSprite.gameObject.SetActive(false);
            EnableItemTypeAndName(Id);
        }
    }
    public void ShowSelectedFram(Characters Id)
    {
        // A locked match still gets the outline, but it also shows the locked notice, and
        // PlayerRevive later refuses that character.
        if (Id == _Id)
        {
            bool Locked = PlayerManager.Instance.CheckLock(Id);
            if (Locked)
            {
                NtfMgr.Instance.ShowNtf("亲！还没解锁哦！", NtfSize.mid, 1, NtfLabelColorType.Yellow);
            }
            OutLine.SetActive(true);
        }
        else
        {
            HideSelected();
        }
    }
    public void ShowSelected()
    {
        Revive.Instance.ShowSelected(_Id);
    }
    public void HideSelected()
    {
        OutLine.SetActive(false);
    }

    void EnableItemTypeAndName(Characters Id)
    {
        int num = (int)Id;
        ZombieTypeSprite.spriteName = ZombieTypeActive[num];
        ZombieNameSprite.spriteName = ZombieNameActive[num];
    }
    void DisAbleItemTypeAndName(Characters Id)
    {
        int num = (int)Id;
        ZombieTypeSprite.spriteName = ZombieTypeDisActive[num];
        ZombieNameSprite.spriteName = ZombieNameDisActive[num];
    }
}
