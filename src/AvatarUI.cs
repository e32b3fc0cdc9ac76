/*
 * Displays a sprite by assigning it to pImage, which must be non-null first.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarUI : MonoBehaviour {

    public Image pImage;
	void Start () {
	
	}
	
	void Update () {
	
	}

    public void SetSprite(Sprite pSprite) {
        pImage.sprite = pSprite;
    }

    public void SetTexture(Texture2D pTexture) {
    }
}
