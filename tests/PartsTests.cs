/*
 * Tests single parts outside of full play: avatar sprite scaling, language lookup, the score and
 * star formulas, world star counts, a mesh built in code, camera depth modes and the
 * cross-promotion demo's scenes. Some tests open a scene only so that the engine is running before
 * components are added.
 */
using SolreRen;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class PartsTests : Play
{
    /// <summary>
    /// Builds a sprite whose bounds are fWidth wide and 1 high, so scaling can be checked against a
    /// known width.
    /// </summary>
    static Sprite WideSprite(float fWidth) => new Sprite { bounds = new Bounds { size = new Vector3(fWidth, 1) } };

    [Fact]
    public void AvatarKeepsTheOldWidthAndAvatarUISetsItsImage()
    {
        Open("LoadingScene");
        var avatar = new GameObject("Avatar").AddComponent<Avatar>();
        avatar.pAvatarRenderer = avatar.gameObject.AddComponent<SpriteRenderer>();
        avatar.pAvatarRenderer.sprite = WideSprite(2);
        Sprite pSprite = WideSprite(4);
        avatar.SetSprite(pSprite);
        // The old width is 2 and the new one is 4, so the scale becomes 2 / 4 = 0.5 and the avatar
        // keeps the width it is drawn at.
        Assert.Equal(0.5f, avatar.transform.localScale.x);
        Assert.Same(pSprite, avatar.pAvatarRenderer.sprite);

        var avatarUI = new GameObject("AvatarUI").AddComponent<AvatarUI>();
        avatarUI.pImage = avatarUI.gameObject.AddComponent<Image>();
        avatarUI.SetSprite(pSprite);
        Assert.Same(pSprite, avatarUI.pImage.sprite);
    }

    [Fact]
    public void LanguagesLookUpAStringInEveryLanguage()
    {
        var languages = new Languages();
        languages.OnInit();
        languages.LoadSettings("Languages");
        Assert.Equal("Play", languages.GetString(Languages.MultiLanguages.US, "Play"));
        Assert.Equal("Jugar", languages.GetString(Languages.MultiLanguages.SPAIN, "Play"));
        // Every language from US up to, but not including, COUNT must have a non-empty Loading
        // string.
        for (var lang = Languages.MultiLanguages.US; lang < Languages.MultiLanguages.COUNT; lang++)
            Assert.NotEmpty(languages.GetString(lang, "Loading"));
    }

    [Fact]
    public void TargetScoreAndStarsFollowTheirThresholds()
    {
        Open("LoadingScene");
        var levels = new GameObject("LevelManager").AddComponent<LevelManager>();
        Assert.Equal(6500, levels.CalTagetScore(50, 30));
        // For a target of 1000, scores up to 700 give one star, scores up to 830 give two, and
        // higher scores give three.
        Assert.Equal(1, levels.CalStarForThisLevel(100, 1000));
        Assert.Equal(1, levels.CalStarForThisLevel(700, 1000));
        Assert.Equal(2, levels.CalStarForThisLevel(701, 1000));
        Assert.Equal(2, levels.CalStarForThisLevel(830, 1000));
        Assert.Equal(3, levels.CalStarForThisLevel(831, 1000));
    }

    [Fact]
    public void WorldCountsItsPossibleAndEarnedStars()
    {
        var world = new World();
        // An empty world has no stars. Two levels give 6 possible stars, 3 each, and 2 + 3 = 5
        // earned.
        Assert.Equal(0, world.CalculateCurrentStars());
        world.m_listLevels.Add(new Level { m_nStar = 2 });
        world.m_listLevels.Add(new Level { m_nStar = 3 });
        Assert.Equal(6, world.TotalStar);
        Assert.Equal(5, world.CalculateCurrentStars());
        // The last world holds 45 levels.
        Assert.Equal(45, DataLoader.Instance.m_listWorlds[GameConfig.MAX_WORLD - 1].m_listLevels.Count);
    }

    [Fact]
    public void Simple3DBuildsItsTriangleAndCamerasGetDepthUnlessSet()
    {
        Open();
        var filter = new GameObject("Triangle").AddComponent<MeshFilter>();
        filter.gameObject.AddComponent<Simple3D>();
        Assert.Equal(new[] { 0, 1, 2 }, filter.mesh.triangles);
        Assert.Equal(new Vector3(0, 0.5f), filter.mesh.vertices[1]);
        Assert.Equal(Vector3.up, filter.mesh.normals[2]);

        // The main camera gets Depth, while a camera already set to DepthNormals keeps that mode
        // after a frame.
        Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);
        var camera = new GameObject("Camera").AddComponent<Camera>();
        camera.depthTextureMode = DepthTextureMode.DepthNormals;
        camera.gameObject.AddComponent<EnableCameraDepthInForward>();
        Run("wait 0.02");
        Assert.Equal(DepthTextureMode.DepthNormals, camera.depthTextureMode);
    }

    [Fact]
    public void CrossPromotionDemoOpensItsSecondSceneWhereTheItemEasesToItsEnd()
    {
        Open("DemoCrossPromotion");
        // The demo switches to its second scene between 9.9 and 10.1 seconds.
        Assert.Contains("Scene: DemoCrossPromotion\n", Run("wait 9.9", "show"));
        Assert.Contains("Scene: DemoCrossPromotion2", Run("wait 0.2", "show"));
        var rect = GameObject.Find("Item").GetComponent<RectTransform>();
        Run("wait 2");
        // Two seconds later, the item has eased to y 200, a scale of 1.2 and a turn of 15 degrees.
        Assert.Equal(200, rect.anchoredPosition.y, 2);
        Assert.Equal(1.2f, rect.localScale.x, 2);
        Assert.Equal(15, rect.eulerAngles.z, 1);
    }
}
