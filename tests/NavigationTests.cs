/*
 * Checks how the program moves between scenes: the start scene's five-second wait, entering play
 * through the loading scene, the buy-life popup when no lives are left, level select, moving past
 * a world's last level, and the like button.
 */
using UnityEngine;
using Xunit;

public class NavigationTests : Play
{
    [Fact]
    public void StartSceneKeepsItsManagersAndOpensTheMenuAfterFiveSeconds()
    {
        Open();
        Assert.Contains("Scene: StartScene", Run("wait 4.9", "show"));
        // The menu opens between 4.9 and 5.1 seconds, and the managers from the start scene are
        // still listed after the change of scene.
        string sShow = Run("wait 0.2", "show");
        Assert.Contains("Scene: MenuScene", sShow);
        Assert.Contains("\n  LifeSystemManager", sShow);
        Assert.Contains("\n  LoadingManager", sShow);
        Assert.Contains("BtnClassic", sShow);
    }

    [Fact]
    public void ClassicStartsPlayThroughTheLoadingScene()
    {
        OpenMenu();
        Run("click BtnClassic");
        Assert.Contains("Scene: LoadingScene", Show());
        string sShow = Run("wait 0.5", "show");
        Assert.Contains("Scene: MainScene", sShow);
        Assert.Contains("MenuInGameClassic", sShow);
        Assert.Equal(GameScene.GamePlay, SceneNavigationManager.Instance.m_eCurrentScene);
    }

    [Fact]
    public void WithNoLivesPlayOpensTheBuyLifePopupInstead()
    {
        OpenMenu();
        LifeSystemManager.Instance.SetLives(0);
        // Without lives, Classic leaves the menu open and shows the popup; this still holds a
        // second later.
        string sShow = Run("click BtnClassic", "wait 1", "show");
        Assert.Contains("Scene: MenuScene", sShow);
        Assert.Contains("PopupBuyLife", sShow);
    }

    [Fact]
    public void LevelSelectShowsTheLevelAndMovesToTheNext()
    {
        OpenMenu();
        Assert.Contains("TxtLevel \"1\"", Run("click BtnArcade", "show"));
        Assert.Contains("TxtLevel \"2\"", Run("click BtnNext", "show"));
        Assert.Contains("TxtLevel \"2\"", Run("click BtnPlay", "wait 0.5", "show"));
    }

    [Fact]
    public void NextAfterTheLastLevelOfAWorldOpensTheNextWorld()
    {
        OpenMenu();
        // Index 44 is the last of a world's 45 levels, so the next level is world 1 at index 0.
        // Counted over all worlds, that level is number 46.
        TheGameModes.global_nIndexOfLevel = 44;
        TheGameModes.SetNextLevel();
        Assert.Equal(1, TheGameModes.global_nIndexOfWorld);
        Assert.Equal(0, TheGameModes.global_nIndexOfLevel);
        Assert.Equal(46, TheGameModes.GetRealLevel());
    }

    [Fact]
    public void LikeOpensTheStorePageOfTheApp()
    {
        OpenMenu();
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.ballshooter", Run("click BtnLike"));
    }
}
