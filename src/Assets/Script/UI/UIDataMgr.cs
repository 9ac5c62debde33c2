/*
 * Hooks for game UI events; Start calls initUI, and only GameOverUI does any work, asking
 * QuestData to check quests when the game ends.
 */
using UnityEngine;

public class UIDataMgr : MonoBehaviour {

    public static UIDataMgr instance;

	public void Awake () {
	}

	void Start () {       
        initUI();
	}

    public void initData()
    {

    }

    public void setUIHearts(int val)
    {

    }

    public void setUICoins(int val)
    {

    }

    public void initUI()
    {
    }

	public void GameOverUI () {
	    QuestData.instance.CheckQuests();
      
	}

    public void GamePauseUI () {

	}

    public void onPausePost() {
 
    }

    public void onEndPost() {
    }
}
