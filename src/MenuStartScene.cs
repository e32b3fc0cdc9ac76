using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SolreRen;

public class MenuStartScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       StartCoroutine( LoadMenuScene() );
    }

    /// <summary>
    /// Holds the start scene for five seconds of scaled time, then opens the menu.
    /// </summary>
    IEnumerator LoadMenuScene()
    {
        yield return new WaitForSeconds(5);

        SceneNavigationManager.Instance.LoadScene(GameScene.Menu);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
