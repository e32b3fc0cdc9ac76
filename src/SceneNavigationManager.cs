/*
 * Keeps one persistent scene switcher that records the previous and current GameScene and loads
 * scenes by name. The first instance to run Start becomes the static Instance and survives scene
 * loads, while later copies destroy their objects. Both load methods shift the current scene into
 * m_eLastScene before loading, so sCurrentSceneName reports the requested scene during the load.
 * The async path stores its operation for SceneAsyncOperation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneNavigationManager : MonoBehaviour {
    private static SceneNavigationManager m_instance = null;

    public static SceneNavigationManager Instance {
        get {
            return m_instance;
        }
    }

    public string sCurrentSceneName {
        get {
            // The enum value indexes strScenes, so Menu and Main must map to 0 and 1 in that
            // order; Loading has no entry and names m_sLoadingScene.
            return m_eCurrentScene == GameScene.Loading ? m_sLoadingScene : strScenes[(int)m_eCurrentScene];
        }
    }
    public GameScene m_eLastScene;
    public GameScene m_eCurrentScene;
    public string[] strScenes = { "MenuScene", "MainScene" };

    // Specify the Loading Scene for LoadScene() use, ex : "LoadingScene"
    public string m_sLoadingScene = string.Empty;

    private AsyncOperation m_pAsyncOperation;

    public AsyncOperation SceneAsyncOperation {
        get {
            return m_pAsyncOperation;
        }
    }

    void Start() {
        if (m_instance == null)
            m_instance = this;
        else if (m_instance != this)
            Destroy(gameObject);

        m_eLastScene = GameScene.Menu;
        m_eCurrentScene = GameScene.Menu;
        DontDestroyOnLoad(gameObject);
    }

    public void LoadScene(GameScene eGameScene) {
        m_eLastScene = m_eCurrentScene;
        m_eCurrentScene = eGameScene;

        if(eGameScene == GameScene.Loading)
            SceneManager.LoadScene(m_sLoadingScene);
        else
            SceneManager.LoadScene(strScenes[(int)eGameScene]);
    }

    /// <summary>
    /// Unlike LoadScene, this has no Loading branch and always looks the scene name up in
    /// strScenes.
    /// </summary>
    public AsyncOperation LoadSceneAsync(GameScene eGameScene, LoadSceneMode eMode = LoadSceneMode.Single, bool bIsAllowSceneActivate = false) {
        m_eLastScene = m_eCurrentScene;
        m_eCurrentScene = eGameScene;
            
        m_pAsyncOperation = SceneManager.LoadSceneAsync(strScenes[(int)eGameScene], eMode);
        // With false, the scene loads but stays inactive until a caller sets allowSceneActivation
        // to true.
        m_pAsyncOperation.allowSceneActivation = bIsAllowSceneActivate;
        return m_pAsyncOperation;
    }

    void Update() {
    }
}
