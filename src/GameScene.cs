/// <summary>
/// Menu and GamePlay index SceneNavigationManager.strScenes, LevelSelect its third entry; Loading uses
/// m_sLoadingScene.
/// </summary>
public enum GameScene
{
    Menu,
    GamePlay,
    LevelSelect,
    Loading
}
