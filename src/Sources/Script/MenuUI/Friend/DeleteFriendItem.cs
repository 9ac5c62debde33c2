/*
 * Shows one hero slot. The background comes from ActiveSpriteName by hero number, with 1 to 4
 * mapping to indices 0 to 3. Of the five stars, the first level-many become "xing1" and the rest
 * "xing2"; a level above 5 indexes past Star and throws.
 */
using UnityEngine;

public class DeleteFriendItem : MonoBehaviour
{
    public UISprite back; 
    public UISprite[] Star = new UISprite[5];
    public string[] ActiveSpriteName=new string[4];
    void Start()
    {
    }

    public void InitItem(string mLevel,int PlayerId)
    {
        int mCurrentLevel = int.Parse(mLevel);
        back.spriteName = ActiveSpriteName[PlayerId-1];
        int count = 0;
        for(int i=0;i<mCurrentLevel;i++)
        {
            Star[i].spriteName = "xing1";
            count++;
        }
        for(int i=count;i<5;i++)
        {
            Star[i].spriteName = "xing2";
        }
    }


}
