/*
 * Singleton assigned in Awake that shows or hides its own GameObject; a later instance replaces
 * Instance.
 */
using UnityEngine;

/// <summary>
/// 管理喇叭中人物动画播放
/// </summary>
public class ZombieDisplayMgr : MonoBehaviour {
    public static ZombieDisplayMgr Instance;
    void Awake()
    {
        Instance = this;
    }

  public void DisplayZombies()
    {
        gameObject.SetActive(true);
    }

  public void NoDisplayZombies()
  {
      gameObject.SetActive(false);
  }
}
