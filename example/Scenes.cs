// The scenes and prefabs that the Unity editor would hold, built in code: objects, components and the
// references the inspector would set.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using FluffyUnderware.Curvy;
using SolreRen;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
    /// <summary>
    /// Creates an object under parent, or at the root when parent is null. The false passed to
    /// SetParent keeps position as a local offset from the parent. Passing active as false gives an
    /// object that stays hidden until something calls SetActive(true).
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, Vector3 position = default, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = position;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Makes a child object with the given name and returns the single component of type T added to
    /// it, so each UI element below gets its own object.
    /// </summary>
    static T Add<T>(GameObject parent, string name, bool active = true) where T : Component, new() =>
        Obj(name, parent, default, active).AddComponent<T>();

    /// <summary>
    /// Puts a Text on its own child object, holding the given text from the start; the show command
    /// prints this text in quotes beside the object's name.
    /// </summary>
    static Text Txt(GameObject parent, string name, string text = "")
    {
        var pText = Add<Text>(parent, name);
        pText.text = text;
        return pText;
    }

    /// <summary>
    /// Each scene builds its own camera tagged MainCamera, the tag Unity's Camera.main looks for.
    /// Only StartScene passes true, which adds EnableCameraDepthInForward.
    /// </summary>
    static void MainCamera(bool bDepth = false)
    {
        var cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        if (bDepth)
            cam.AddComponent<EnableCameraDepthInForward>();
    }

    /// <summary>
    /// Must run before Engine.Open, which throws ArgumentException for any scene name not
    /// registered here. Prefabs are only registered here; Engine.LoadPrefab builds each one the
    /// first time its path is asked for.
    /// </summary>
    public static void Register()
    {
        // Set first because Program builds Engine.DataFolder from Application.identifier right
        // after this call returns.
        Application.identifier = "com.example.ballshooter";

        // The first scene creates the managers that the other scenes reach through their Instance
        // properties. SoundManager and LoadingManager call DontDestroyOnLoad, so they live on
        // after StartScene is left.
        Engine.RegisterScene("StartScene", () =>
        {
            Obj("GameConfig").AddComponent<GameConfig>();
            var nav = Obj("SceneNavigationManager").AddComponent<SceneNavigationManager>();
            // The order follows GameScene: Menu is 0, GamePlay 1 and LevelSelect 2, so reordering
            // these names sends navigation to the wrong scenes.
            nav.strScenes = new[] { "MenuScene", "MainScene", "LevelSelectScene" };
            nav.m_sLoadingScene = "LoadingScene";
            Obj("LifeSystemManager").AddComponent<LifeSystemManager>();
            // PlayGameSound indexes m_arrayClips by (int)GameSound, so the clips must follow the
            // enum's order, Click at 0 and Star at 1; a GameSound with no clip would throw
            // IndexOutOfRangeException.
            var sound = Obj("SoundManager").AddComponent<SoundManager>();
            sound.m_pAudioSource = sound.gameObject.AddComponent<AudioSource>();
            // Blank placeholder clips, one for each GameSound.
            sound.m_arrayClips = new[] { new AudioClip { name = "Click" }, new AudioClip { name = "Star" } };
            Obj("LoadingManager").AddComponent<LoadingManager>();
            Obj("MenuStartScene").AddComponent<MenuStartScene>();
            MainCamera(true);
        });

        // The menu's social bar: PanelItems holds the lives and coins widgets, and the three
        // popups start hidden beside it under the same Canvas.
        Engine.RegisterScene("MenuScene", () =>
        {
            MainCamera();
            var bar = Obj("SocialItemBar");
            bar.AddComponent<Canvas>();
            var items = bar.AddComponent<SocialItemBarManager>();
            var panel = Obj("PanelItems", bar);
            panel.AddComponent<DOTweenAnimation>();
            items.m_objPanelItems = panel;
            items.m_pImgLife = Add<Image>(panel, "ImgLife");
            items.m_pTxtLives = Txt(panel, "TxtLives");
            items.m_pBtnBuyLife = Add<Button>(panel, "BtnBuyLife");
            // Starts off, so the click command reports BtnBuyLife as no active, interactable
            // button until code turns it on.
            items.m_pBtnBuyLife.interactable = false;
            items.m_pImgCoin = Add<Image>(panel, "ImgCoin");
            items.m_pTxtCoins = Txt(panel, "TxtCoins");
            items.m_pBtnBuyCoins = Add<Button>(panel, "BtnBuyCoins");
            items.m_objPopupBuyLife = Obj("PopupBuyLife", bar, default, false);
            items.m_objPopupBuyCoins = Obj("PopupBuyCoins", bar, default, false);
            // GamePlayManager.OnWatchVideoSuccess ignores this reward, because it acts only when
            // the action is Revive.
            Add<Button>(items.m_objPopupBuyCoins, "BtnWatchVideo").onClick.AddListener(
                () => UnityRewardVideoManager.Instance.ShowRewardedAd(WatchVideoAction.GetCoin));
            items.m_objPopupGetCoin = Obj("PopupGetCoin", bar, default, false);

            // MenuMain binds its own two buttons in Start. The Like button instead gets its
            // listener here, bound to the TheButton component added on the button's object.
            var menu = Obj("MenuMain").AddComponent<MenuMain>();
            menu.m_pBtnClassic = Add<Button>(menu.gameObject, "BtnClassic");
            menu.m_pBtnArcade = Add<Button>(menu.gameObject, "BtnArcade");
            var like = Add<Button>(menu.gameObject, "BtnLike");
            like.onClick.AddListener(like.gameObject.AddComponent<TheButton>().OnClickLikeButton);
        });

        // MenuLevelSelect fills TxtLevel and binds both buttons in its Start, so only the
        // references are set here.
        Engine.RegisterScene("LevelSelectScene", () =>
        {
            MainCamera();
            var menu = Obj("MenuLevelSelect").AddComponent<MenuLevelSelect>();
            menu.m_pTxtLevel = Txt(menu.gameObject, "TxtLevel");
            menu.m_pBtnNext = Add<Button>(menu.gameObject, "BtnNext");
            menu.m_pBtnPlay = Add<Button>(menu.gameObject, "BtnPlay");
        });

        // Nothing here loads anything. LoadingManager, kept from StartScene, sees that
        // SceneNavigationManager's current scene is Loading and starts the load itself.
        Engine.RegisterScene("LoadingScene", () =>
        {
            MainCamera();
            Txt(null, "TxtLoading", "Loading...");
        });

        Engine.RegisterScene("MainScene", BuildMainScene);

        Engine.RegisterScene("DemoCrossPromotion", () =>
        {
            MainCamera();
            Obj("DemoCrossPromotion").AddComponent<DemoCrossPromotion>();
        });

        Engine.RegisterScene("DemoCrossPromotion2", () =>
        {
            MainCamera();
            var item = Obj("Item");
            item.AddComponent<RectTransform>();
            var pItem = item.AddComponent<Item>();
            pItem.vEndPos = new Vector2(0, 200);
            pItem.vEndScale = new Vector2(1.2f, 1.2f);
            pItem.vEndRotation = Quaternion.Euler(new Vector3(0, 0, 15));
        });

        // World levels are numbered from 1: with l running from 1 to 45, the first path is
        // Data/LevelPrefabs/World_1/Level_1. Every one builds the same layout around a path named
        // Path_1.
        for (int w = 1; w <= GameConfig.MAX_WORLD; w++)
            for (int l = 1; l <= 45; l++)
                Engine.RegisterPrefab("Data/LevelPrefabs/World_" + w + "/Level_" + l, () => BuildLevel("Path_1"));
        // Test levels count from 0, Level_0 to Level_44, and their path, named Spline, also
        // carries a CurvySpline.
        for (int n = 0; n < 45; n++)
            Engine.RegisterPrefab("Data/LevelPrefabs/Test/Level_" + n, () => BuildLevel("Spline"));
    }

    /// <summary>
    /// GamePlayManager on Game holds both HUDs and four menus, all created inactive as its
    /// children. Its Start turns on the HUD for the mode, and SetGameState shows the menu for each
    /// state.
    /// </summary>
    static void BuildMainScene()
    {
        MainCamera();
        var game = Obj("Game").AddComponent<GamePlayManager>();
        // One cover image, hidden at first, shared by the pause, revive, lose and win menus.
        var cover = Add<Image>(game.gameObject, "Cover", false);

        var hud = Add<MenuInGame>(game.gameObject, "MenuInGame", false);
        hud.m_pBtnPause = Add<Button>(hud.gameObject, "BtnPause");
        hud.m_pTextPlayerScore = Txt(hud.gameObject, "TxtScore");
        hud.m_pTextLevel = Txt(hud.gameObject, "TxtLevel");
        game.m_objMenuInGame = hud.gameObject;

        var hudClassic = Add<MenuInGameClassic>(game.gameObject, "MenuInGameClassic", false);
        hudClassic.m_pBtnPause = Add<Button>(hudClassic.gameObject, "BtnPause");
        hudClassic.m_pTextPlayerBestScore = Txt(hudClassic.gameObject, "TxtBestScore");
        hudClassic.m_pTextPlayerScore = Txt(hudClassic.gameObject, "TxtScore");
        hudClassic.m_pTextLevel = Txt(hudClassic.gameObject, "TxtLevel");
        game.m_objMenuInGameClassic = hudClassic.gameObject;

        var pause = Add<MenuPause>(game.gameObject, "MenuPause", false);
        pause.m_pBtnResume = Add<Button>(pause.gameObject, "BtnResume");
        pause.m_pBtnReplay = Add<Button>(pause.gameObject, "BtnReplay");
        pause.m_pBtnHome = Add<Button>(pause.gameObject, "BtnHome");
        pause.m_pImgCover = cover;
        game.m_objMenuPause = pause.gameObject;

        var revive = Add<MenuRevive>(game.gameObject, "MenuRevive", false);
        revive.m_pBtnWatch = Add<Button>(revive.gameObject, "BtnWatch");
        revive.m_pBtnNo = Add<Button>(revive.gameObject, "BtnNo");
        revive.m_pImgCover = cover;
        game.m_objMenuRevive = revive.gameObject;

        var lose = Add<MenuLose>(game.gameObject, "MenuLose", false);
        lose.m_pBtnReplay = Add<Button>(lose.gameObject, "BtnReplay");
        lose.m_pBtnHome = Add<Button>(lose.gameObject, "BtnHome");
        lose.m_pImgCover = cover;
        game.m_objMenuLose = lose.gameObject;

        var win = Add<MenuWin>(game.gameObject, "MenuWin", false);
        win.m_pBtnContinue = Add<Button>(win.gameObject, "BtnContinue");
        win.m_pBtnReplay = Add<Button>(win.gameObject, "BtnReplay");
        win.m_pBtnHome = Add<Button>(win.gameObject, "BtnHome");
        win.m_pTxtBestScore = Txt(win.gameObject, "TxtBestScore");
        win.m_pTxtPlayerScore = Txt(win.gameObject, "TxtPlayerScore");
        win.m_pImgCover = cover;
        // Three stars, each hidden, with tween delays of 0.5 × (i + 1): 0.5 s, 1 s and 1.5 s for
        // Star1 to Star3.
        win.m_arrayImgStars = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            win.m_arrayImgStars[i] = Add<Image>(win.gameObject, "Star" + (i + 1), false);
            win.m_arrayImgStars[i].gameObject.AddComponent<DOTweenAnimation>().delay = 0.5f * (i + 1);
        }
        // Held as the MenuWin component rather than as an object, since SetGameState calls its
        // ShowStar on a win.
        game.m_pMenuWin = win;

        var levels = Obj("LevelManager").AddComponent<LevelManager>();
        levels.m_scriptGamePlayManager = game;
        levels.m_objSupporterContainer = Obj("SupporterContainer");
        // Built through Engine.Asset, so the supporter and its children stay out of the scene and
        // get no messages; it serves as a template for copies.
        levels.m_prefabSupporter = Engine.Asset(BuildSupporter);

        // Placed at z -6; GamePlayManager.LoadLevel moves it onto the first base's x and y but
        // keeps this z.
        var player = Obj("Player", null, new Vector3(0, 0, -6)).AddComponent<PlayerControl>();
        player.m_vGoalPosition = Obj("Goal", player.gameObject, new Vector3(0, 8)).transform;
        // The two balls sit 0.5 above and below the shooter; PlayerControl.SwitchBalls swaps both
        // their positions and these two references.
        player.m_objBallInGun = Obj("BallInGun", player.gameObject, new Vector3(0, 0.5f));
        player.m_objNextBall = Obj("NextBall", player.gameObject, new Vector3(0, -0.5f));
        player.m_objBallInGun.tag = player.m_objNextBall.tag = "ZumaBallInGun";
    }

    // A level: its background, a path with a few balls, two bases and the supporter's place.
    static GameObject BuildLevel(string sPath)
    {
        var level = Obj("Level");
        level.AddComponent<TheLevelPrefab>();
        Add<SpriteRenderer>(level, "Background");
        // The path object is named after sPath; Spline levels add a CurvySpline to it.
        var path = Add<PathManager>(level, sPath);
        if (sPath == "Spline")
            path.gameObject.AddComponent<CurvySpline>();
        // Five balls spaced 0.8 apart along x, at local x 3, 3.8, 4.6, 5.4 and 6.2 and y 3, added
        // to m_listBalls in that order.
        for (int i = 0; i < 5; i++)
            path.m_listBalls.Add(Obj("Ball_" + i, path.gameObject, new Vector3(3 + 0.8f * i, 3)));
        // Two bases with indexes 1 and 2: x = 4i − 6 gives x -2 for PlayerPosition_1 and 2 for
        // PlayerPosition_2, both at y -3.
        for (int i = 1; i <= 2; i++)
            Obj("PlayerPosition_" + i, level, new Vector3(4 * i - 6, -3)).AddComponent<ThePlayerPositionControl>().m_nPosIndex = i;
        Obj("SupporterPosition", level, new Vector3(0, 2));
        return level;
    }

    /// <summary>
    /// Runs inside Engine.Asset, so the bullet and explosion templates made here are assets too.
    /// When Engine.Copy clones the supporter, m_listActiveBullets, a generic list, is rebuilt as a
    /// new list, so copies don't share one.
    /// </summary>
    static GameObject BuildSupporter()
    {
        var supporter = Obj("Supporter").AddComponent<SupporterControl>();
        supporter.m_animAnimator = Add<Animator>(supporter.gameObject, "sub-frong");
        supporter.m_pShootPosition = Obj("ShootPosition", supporter.gameObject, new Vector3(0.6f, 0)).transform;
        supporter.m_tranUnitTran = Obj("UnitTran", supporter.gameObject, new Vector3(1, 0)).transform;
        supporter.m_tranCircle = Add<SpriteRenderer>(supporter.gameObject, "Circle").transform;
        supporter.m_objBulletPrefabs = Obj("SupporterBullet");
        // The template's bullet speed of 0.2 reaches each copy through Copy's copy of public
        // fields.
        supporter.m_objBulletPrefabs.AddComponent<TheSupporterBullet>().m_fSpeedBullet = 0.2f;
        supporter.m_prefEffectExplosion = Obj("Explosion");
        supporter.m_prefEffectExplosion.AddComponent<TheTimeLife>();
        supporter.m_listActiveBullets = new List<GameObject>();
        return supporter.gameObject;
    }
}
