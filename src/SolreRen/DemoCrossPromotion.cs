/*
 * Ten seconds after this component starts, a coroutine loads the scene named DemoCrossPromotion2.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


namespace SolreRen
{
    public class DemoCrossPromotion : MonoBehaviour
    {
    
        void Start ()
        {
            StartCoroutine (LoadScene ());
        }

        IEnumerator LoadScene ()
        {
            // Counts scaled game time, so lowering Time.timeScale delays the switch.
            yield return new WaitForSeconds (10);

            UnityEngine.SceneManagement.SceneManager.LoadScene ("DemoCrossPromotion2");
        }

        void Update ()
        {
    
        }
    }
}
