/*
 * Makes the attached camera render a depth texture, set once in Start. A depth mode that is
 * already set is left unchanged.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    [RequireComponent(typeof(UnityEngine.Camera))]
    public class EnableCameraDepthInForward : MonoBehaviour {

        void Start()
        {
            Set();
        }

        void Set()
        {
            if (GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
                GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
        }
    }
}
