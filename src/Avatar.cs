using UnityEngine;

public class Avatar : MonoBehaviour
{
    public SpriteRenderer pAvatarRenderer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Rescales the renderer so the new sprite keeps the old sprite's width. For example, an old
    /// width of 2 and a new width of 4 halves the scale. A sprite must already be assigned.
    /// </summary>
    public void SetSprite(Sprite pSprite)
    {
        Vector3 vOldSize = pAvatarRenderer.sprite.bounds.size;
        Vector3 vNewSizePercentage = new Vector3(vOldSize.x / pSprite.bounds.size.x, 1, 1);
        pAvatarRenderer.transform.localScale = pAvatarRenderer.transform.localScale * vNewSizePercentage.x;
        pAvatarRenderer.sprite = pSprite;
    }

    public void SetTexture(Texture2D pTexture)
    {
        
    }
}
