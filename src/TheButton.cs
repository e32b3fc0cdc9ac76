using UnityEngine;

public class TheButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Opens this app's Google Play page, using the application identifier as the id.
    /// </summary>
    public void OnClickLikeButton()
    {
        string sPackageName = Application.identifier;
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + sPackageName);
    }
}
