/*
 * Eases a UI element each frame toward a target anchored position, scale and rotation that other
 * code writes into the public end fields, after Start records the element's starting size, scale
 * and rotation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SolreRen
{
    public class Item : MonoBehaviour
    {
        public Vector2 vOrgSize;
        public Vector2 vOrgScale;
        public Quaternion vOrgRotation;
        
        public int selectIndex = 0;
        public Vector2 vEndScale;
        public Vector2 vEndPos;
        public Quaternion vEndRotation;


        Vector2 velocity = Vector3.zero;

        private RectTransform pRectTransform;

        private void Start()
        {
            // Update uses this cached RectTransform.
            pRectTransform = GetComponent<RectTransform>();
            vOrgSize = pRectTransform.sizeDelta;
            vOrgScale = this.transform.localScale;
            vOrgRotation = this.transform.rotation;
            
            
            
        }

        private void Update()
        {
            // Each frame covers a Time.deltaTime * 7.5 share of the remaining gap: at 60 fps about
            // 0.125, so motion slows as it nears the target.
            pRectTransform.anchoredPosition = Vector2.LerpUnclamped(pRectTransform.anchoredPosition,
                vEndPos, Time.deltaTime * 7.5f);
            pRectTransform.localScale = Vector2.LerpUnclamped(pRectTransform.localScale, vEndScale, Time.deltaTime * 7.5f);
            pRectTransform.rotation = Quaternion.LerpUnclamped(pRectTransform.rotation, vEndRotation, Time.deltaTime * 7.5f);
            

        }



    }
}
