/*
 * Plays the main scene and checks three things: which level each mode loads, how the in-game menus
 * behave, and how the supporter and the shooter's bases work. Each test opens a fresh run through
 * the Play base class. It then mixes typed commands with direct calls such as SetGameState, and
 * checks both the manager singletons and the printed output. The "wait" steps move time forward so
 * that delayed menus, ads, scene loads and bullet flights have already happened when the asserts
 * run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    LevelManager Levels => LevelManager.Instance;

    [Fact]
    public void ClassicLoadsARandomLevelWithItsBasesSupporterAndBackground()
    {
        // Mode 0 is Classic, which picks a random world and level, so the asserts compare the
        // printed label with the manager's own indices instead of fixed numbers.
        OpenLevel(0);
        string sShow = Show();
        Assert.Contains("Label: World: " + Levels.m_nIndexOfWorld + ", " + Levels.m_nIndexOfLevel, sShow);
        Assert.Equal(Levels.m_nIndexOfLevel, TheGameModes.global_nIndexOfLevel);
        Assert.Single(Levels.m_listPaths);
        Assert.NotNull(Levels.m_objPlayerPos2);
        Assert.True(Levels.m_bHasSupporter && SupporterControl.Instance != null);
        Assert.Equal(new Vector3(0, 2), Levels.m_objSupporterContainer.transform.position);
        Assert.StartsWith("Background_ground_", GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite.name);
        // Only x and y are compared, because the casts to Vector2 drop z. The shooter may sit at
        // another depth than its base.
        Assert.True((Vector2)Levels.m_objPlayerPos1.transform.position == (Vector2)PlayerControl.Instance.transform.position);

        // The level data is that of the stage's own random world.
        for (int i = 0; i < 8; i++, GamePlayManager.Instance.GotoNextLevel())
        {
            // GotoNextLevel runs after each pass, so the eight passes cover eight levels in a row.
            // Each time, the manager's level must be the very object DataLoader holds at the
            // current world and level indices.
            Assert.Same(DataLoader.Instance.m_listWorlds[Levels.m_nIndexOfWorld].m_listLevels[Levels.m_nIndexOfLevel], Levels.m_pLevel);
            Assert.Equal(Levels.m_nIndexOfWorld, TheGameModes.global_nIndexOfWorld);
        }
    }

    [Fact]
    public void ArcadeLoadsTheChosenLevelWithItsTargetScore()
    {
        OpenMenu();
        // Next moves the selection from the first level to the second, so Play opens world 0 at
        // level index 1.
        Run("click BtnArcade", "click BtnNext", "click BtnPlay", "wait 0.5");
        int nBalls = DataLoader.Instance.m_listWorlds[0].m_listLevels[1].m_nTotalBall;
        // The target is 20 points per ball plus 2000; for example, a level of 30 balls needs 20 *
        // 30 + 2000 = 2600.
        Assert.Equal(20 * nBalls + 2000, Levels.m_nTagetScore);
        Assert.Same(DataLoader.Instance.m_listWorlds[0].m_listLevels[1], Levels.m_pLevel);
        Assert.Contains("Label: World: 0, 1", Show());
    }

    [Fact]
    public void TestLevelsLoadTheirSpline()
    {
        // OpenLevel(2) clicks Arcade, sets mode 2 and plays without pressing Next, so the first
        // level of world 0 is expected.
        OpenLevel(2);
        Assert.NotNull(Levels.m_listPaths[0].m_pSpline);
        Assert.Same(DataLoader.Instance.m_listWorlds[0].m_listLevels[0], Levels.m_pLevel);
    }

    [Fact]
    public void HudShowsScoreLevelAndBestAndItsButtonPauses()
    {
        OpenLevel(0);
        // The scores are set directly, and the short wait lets the HUD pick them up before it is
        // shown.
        Player.Instance.m_nScore = 120;
        Player.Instance.m_nBestScore = 300;
        string sShow = Run("wait 0.1", "show");
        Assert.Contains("TxtBestScore \"300\"", sShow);
        Assert.Contains("TxtScore \"120\"", sShow);
        Assert.Contains("TxtLevel \"1\"", sShow);
        // The same pause button opens the pause menu and, when pressed again, closes it, and the
        // game is left in Playing.
        Assert.Contains("MenuPause", Run("click BtnPause", "show"));
        Assert.DoesNotContain("MenuPause", Run("click BtnPause", "show"));
        Assert.Equal(GameState.Playing, GamePlayManager.Instance.m_eGameState);
    }

    [Fact]
    public void PauseMenuResumesReplaysAndGoesHome()
    {
        OpenLevel(0);
        // The level is set to 4 to tell the two buttons apart: a replay keeps 4, while going home
        // resets it to 1.
        Player.Instance.m_nCurrentLevel = 4;
        string sOut = Run("click BtnPause");
        Assert.Contains("Ad: interstitial on Pause", sOut);
        Assert.Contains("Ad: cross-promotion icons shown", sOut);
        Assert.Contains("Cover", Show());
        sOut = Run("click BtnResume", "show");
        Assert.DoesNotContain("MenuPause", sOut);
        Assert.DoesNotContain("Cover", sOut);
        Assert.Contains("Ad: cross-promotion icons hidden", sOut);
        // A replay goes through LoadingScene and reaches MainScene half a second later.
        Assert.Contains("Scene: LoadingScene", Run("click BtnPause", "click BtnReplay", "show"));
        Assert.Contains("Scene: MainScene", Run("wait 0.5", "show"));
        Assert.Equal(4, Player.Instance.m_nCurrentLevel);
        Assert.Contains("Scene: MenuScene", Run("click BtnPause", "click MenuPause/BtnHome", "show"));
        Assert.Equal(1, Player.Instance.m_nCurrentLevel);
    }

    [Fact]
    public void ReviveOfferPlaysOnAfterTheVideoOrLosesALife()
    {
        OpenLevel(0);
        var circle = SupporterControl.Instance.m_tranCircle.GetComponent<SpriteRenderer>();
        // The circle is hidden first so that the assert after the video proves that reviving shows
        // it again.
        circle.enabled = false;
        GamePlayManager.Instance.SetGameState(GameState.WaitRevive);
        Assert.Contains("MenuRevive", Show());
        Assert.Contains("Ad: rewarded video for Revive", Run("click BtnWatch"));
        Assert.Equal(GameState.Playing, GamePlayManager.Instance.m_eGameState);
        Assert.DoesNotContain("MenuRevive", Show());
        Assert.True(circle.enabled);

        GamePlayManager.Instance.SetGameState(GameState.WaitRevive);
        // Saying no to the revive costs one of the five lives the run starts with, and it opens
        // the lose menu.
        string sShow = Run("wait 0.1", "click BtnNo", "show");
        Assert.Equal(4, UserStorage.Instance.m_nLives);
        Assert.Contains("MenuLose", sShow);
        Assert.DoesNotContain("MenuRevive", sShow);
    }

    [Fact]
    public void LoseMenuReplaysOrWithNoLivesGoesToTheMenu()
    {
        OpenLevel(1);
        GamePlayManager.Instance.SetGameState(GameState.Lose);
        string sOut = Run("wait 0.1");
        Assert.Contains("Ad: interstitial on Lose", sOut);
        Assert.Contains("Ad: banner shown", sOut);
        Assert.Contains("Scene: LoadingScene", Run("click BtnReplay", "show"));
        Assert.Contains("Scene: MainScene", Run("wait 0.5", "show"));
        // With no lives left, the same Replay button leads home instead of starting a new game.
        LifeSystemManager.Instance.SetLives(0);
        GamePlayManager.Instance.SetGameState(GameState.Lose);
        sOut = Run("wait 0.1", "click BtnReplay", "show");
        Assert.Contains("Back to home out of lives!", sOut);
        Assert.Contains("Scene: MenuScene", sOut);
    }

    [Fact]
    public void ArcadeWinShowsScoresAndStarsWithSoundsThenOpensLevelSelect()
    {
        OpenLevel(1);
        // Three quarters of the target lies between the 700 and 830 per 1000 thresholds checked in
        // PartsTests, so two stars are expected. Each star plays its own Star sound within the
        // next 1.5 seconds.
        Player.Instance.m_nScore = Levels.m_nTagetScore * 3 / 4;
        GamePlayManager.Instance.SetGameState(GameState.Win);
        string sShow = Run("wait 0.1", "show");
        Assert.Contains("TxtBestScore \"Best: " + Player.Instance.m_nScore + "\"", sShow);
        Assert.Contains("TxtPlayerScore \"Score: " + Player.Instance.m_nScore + "\"", sShow);
        Assert.Contains("Star2", sShow);
        Assert.DoesNotContain("Star3", sShow);
        Assert.Equal(2, Levels.m_pLevel.m_nStar);
        Assert.Equal(Player.Instance.m_nScore, Levels.m_pLevel.m_nScoreRecorded);
        Assert.Equal(2, Run("wait 1.5").Split("Sound: Star").Length - 1);
        Assert.Contains("Scene: LevelSelectScene", Run("click BtnContinue", "show"));
    }

    [Fact]
    public void ClassicContinueLoadsTheNextLevelInPlace()
    {
        OpenLevel(0);
        // The old level root and the old supporter are kept so the test can check that both
        // compare equal to null after Continue, while the scene stays MainScene.
        GameObject objOldLevel = Levels.m_listPaths[0].transform.parent.gameObject;
        SupporterControl pOldSupporter = SupporterControl.Instance;
        GamePlayManager.Instance.SetGameState(GameState.Win);
        string sShow = Run("wait 0.1", "click BtnContinue", "show");
        Assert.Contains("Scene: MainScene", sShow);
        Assert.DoesNotContain("MenuWin", sShow);
        Assert.Contains("TxtLevel \"2\"", sShow);
        Assert.True(objOldLevel == null && pOldSupporter == null);
        Assert.True(SupporterControl.Instance != null && Levels.m_listPaths[0] != null);
        Assert.Equal(GameState.Playing, GamePlayManager.Instance.m_eGameState);

        // A second win on the new level must show the score set now, not the one from the level
        // before.
        Player.Instance.m_nScore = 700;
        GamePlayManager.Instance.SetGameState(GameState.Win);
        Assert.Contains("TxtPlayerScore \"Score: 700\"", Run("wait 0.1", "show"));
    }

    [Fact]
    public void WinningTheLastArcadeLevelOfAWorldTellsOfTheNextWorld()
    {
        OpenMenu();
        // Index 44 is the last of a world's 45 levels. The test expects the next-world message to
        // appear between 0.9 and 1.1 seconds after the win.
        TheGameModes.global_nIndexOfLevel = 44;
        Run("click BtnArcade", "click BtnPlay", "wait 0.5");
        GamePlayManager.Instance.SetGameState(GameState.Win);
        Assert.DoesNotContain("Congrature", Run("wait 0.9"));
        Assert.Contains("Congrature Open Next World", Run("wait 0.2"));
    }

    [Fact]
    public void SupporterAimsAtTheFirstBallAndFiresItsPooledBullets()
    {
        OpenLevel(0);
        SupporterControl pSupporter = SupporterControl.Instance;
        // The test counts a bullet with no parent as fired; bullets that still have a parent are
        // held by the supporter.
        var listFlying = pSupporter.m_listActiveBullets;
        // The first shot, made right after loading, is expected to fire nothing.
        pSupporter.OnShoot();
        Assert.DoesNotContain(listFlying, b => b.transform.parent == null);
        var listBalls = Levels.m_listPaths[0].m_listBalls;
        var arrayBalls = listBalls.ToArray();
        // The path's balls are taken away for one shot, so that shooting with an empty ball list
        // runs without failing. They are put back afterwards.
        listBalls.Clear();
        pSupporter.OnShoot();
        listBalls.AddRange(arrayBalls);

        Run("wait 3");
        // Three seconds later, the supporter has turned to about 18.43 degrees toward the first
        // ball.
        Assert.Equal(18.43f, pSupporter.transform.eulerAngles.z, 1);
        pSupporter.OnShoot();
        pSupporter.OnShoot();
        // Of two shots made one after the other, exactly one bullet leaves.
        GameObject objBullet = listFlying.Single(b => b.transform.parent == null);
        Run("wait 0.5");
        // The bullet's offset from the supporter's spot at (0, 2) must point along the same angle
        // the supporter faces.
        Vector3 vFlown = objBullet.transform.position - new Vector3(0, 2);
        Assert.Equal(18.43f, Vector2.Angle(vFlown, Vector2.right), 1);

        Run("wait 1.5");
        // Two seconds after firing, the bullet has left the flying list, is back in the pool and
        // is inactive.
        Assert.DoesNotContain(objBullet, listFlying);
        Assert.Contains(objBullet, pSupporter.m_listBulletPool);
        Assert.False(objBullet.activeInHierarchy);

        pSupporter.OnShoot();
        Run("wait 1.1");
        pSupporter.OnShoot();
        Run("wait 1.1");
        int nFlying = listFlying.Count(b => b.transform.parent == null);
        pSupporter.OnShoot();
        // A shot right after the previous one adds no bullet in flight, and the circle stays
        // hidden.
        Assert.Equal(nFlying, listFlying.Count(b => b.transform.parent == null));
        Assert.False(pSupporter.m_tranCircle.GetComponent<SpriteRenderer>().enabled);

        GamePlayManager.Instance.SetGameState(GameState.Lose);
        // Losing spawns an explosion, which is gone 0.22 seconds later.
        Assert.Contains("Explosion(Clone)", Show());
        Assert.DoesNotContain("Explosion(Clone)", Run("wait 0.22", "show"));
        Assert.DoesNotContain("sub-frong", Show());

        // The loaded bullet stays out of the pool, so a reset does not show a pooled bullet.
        pSupporter.OnResetSupporter();
        // After a reset, no bullet in the pool is active.
        Assert.DoesNotContain(pSupporter.m_listBulletPool, b => b.activeInHierarchy);
    }

    [Fact]
    public void TappingTheOtherBaseMovesTheShooterAndItsOwnSwapsTheBalls()
    {
        OpenLevel(0);
        // Tapping the other base moves the shooter there, logs the change and sets the position
        // index to 2.
        Assert.Contains("PLAYER CHANGED POSITION !!!", Run("tap PlayerPosition_2"));
        Assert.Equal(new Vector3(2, -3, -6), PlayerControl.Instance.transform.position);
        Assert.Equal(2, PlayerControl.Instance.m_nPosIndex);
        Assert.False(PlayerControl.Instance.m_bMouseTouchOnBase);
        // Tapping the base the shooter already stands on swaps the balls, which puts NextBall in
        // the gun at local height 0.5.
        Run("tap PlayerPosition_2");
        Assert.Equal("NextBall", PlayerControl.Instance.m_objBallInGun.name);
        Assert.Equal(0.5f, PlayerControl.Instance.m_objBallInGun.transform.localPosition.y);

        GamePlayManager.Instance.SetGameState(GameState.WaitRevive);
        // While the game waits for a revive, a tap on a base leaves the shooter where it is.
        Run("tap PlayerPosition_1");
        Assert.Equal(2, PlayerControl.Instance.m_nPosIndex);
    }

    [Fact]
    public void MoveAheadFliesToTheGoalAndIsRemoved()
    {
        OpenLevel(0);
        var objShot = new GameObject("Shot");
        objShot.AddComponent<MoveAhead>();
        Run("wait 1");
        Assert.True(objShot != null);
        // One second after it is created, the bare MoveAhead object is 3 units from the origin;
        // after two seconds it has been removed.
        Assert.Equal(3, Vector2.Distance(objShot.transform.position, Vector2.zero), 1);
        Run("wait 1");
        Assert.True(objShot == null);
    }
}
