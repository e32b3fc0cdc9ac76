// Stand-ins for DOTween's DOTweenAnimation and Curvy's CurvySpline (not rebuilt): the members the scripts call.
namespace DG.Tweening
{
    // It records whether it was played or rewound; there is no tween engine.
    public class DOTweenAnimation : UnityEngine.MonoBehaviour
    {
        public float delay;
        public bool isPlaying;
        public void DOPlay() => isPlaying = true;
        public void DORewind() => isPlaying = false;
    }
}

namespace FluffyUnderware.Curvy
{
    public class CurvySpline : UnityEngine.MonoBehaviour { }
}
