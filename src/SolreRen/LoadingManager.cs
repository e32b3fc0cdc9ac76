/*
 * Moves the game into m_eGameScene: a caller sets m_eGameScene, then opens the Loading scene.
 * Update polls each frame and starts the asynchronous load once SceneNavigationManager reports
 * Loading as the current scene. It allows activation when progress reaches 0.9. Awake keeps a
 * single instance, destroys later duplicates, and survives scene loads.
 */
using UnityEngine;

namespace SolreRen
{
    /// <summary>
    /// Persistent singleton: once the Loading scene is open, it loads m_eGameScene asynchronously and lets it
    /// activate when the load reaches 90 percent.
    /// </summary>
    public class LoadingManager : MonoBehaviour
    {
        private static LoadingManager m_instance = null;

        public static LoadingManager Instance
        {
            get
            {
                return m_instance;
            }
        }

        public GameScene m_eGameScene;

        private AsyncOperation m_pAsyncOperation;

        void Awake()
        {
            if (m_instance == null)
                m_instance = this;
            else if (m_instance != this)
                Destroy(gameObject);

            DontDestroyOnLoad(gameObject);
        }

        void Update()
        {
            if (m_pAsyncOperation == null)
            {
                if (SceneNavigationManager.Instance.m_eCurrentScene == GameScene.Loading)
                    m_pAsyncOperation = SceneNavigationManager.Instance.LoadSceneAsync(m_eGameScene);
            }
            else if (m_pAsyncOperation.progress >= 0.9f)
            {
                m_pAsyncOperation.allowSceneActivation = true;
                // Cleared so that a later visit to the Loading scene starts a fresh load.
                m_pAsyncOperation = null;
            }
        }
    }
}
