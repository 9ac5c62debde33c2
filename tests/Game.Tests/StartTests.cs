using UnityEngine;
using Xunit;

// Job 1: the start loads the prefabs through Loading and reaches the main menu.
public class StartTests
{
    [Fact]
    public void FirstLaunchBootsToTheMainMenuAndOpensUserCreation()
    {
        TestGame.Boot();

        Assert.Equal(0, Debug.ExceptionCount);
        Assert.True(Loading.LoadedShowFinished);
        Assert.True(MainMenu.Instance != null && MainMenu.Instance.gameObject.activeInHierarchy);
        Assert.True(Setting.Instance != null);
        Assert.Equal(1, PlayerDataMgr.Instance.IsFirstIn);
        Assert.True(TestGame.StepUntil(() => !string.IsNullOrEmpty(PlayerDataMgr.Instance.UserId)));
    }
}
