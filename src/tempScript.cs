/*
 * Builds a sprite for the attached UI Image when the object starts, choosing the texture by the
 * GameObject's name. Any name other than img1 to img4 leaves the Image unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class tempScript : MonoBehaviour{

    public Texture2D img1, img2, img3, img4;
    // Use this for initialization
    void Start() {
        if(this.gameObject.name.Equals("img1"))
        {
            Image spriteRenderer = this.gameObject.GetComponent<Image>();
            // Only a fixed 250 by 200 region from the texture's bottom-left corner is used, so
            // img1 needs at least that size.
            Sprite sp = Sprite.Create(img1, new Rect(0, 0, 250, 200), new Vector2(0.5f, 0.5f));
            spriteRenderer.sprite = sp;
        }
        else if (this.gameObject.name.Equals("img4"))
        {
            Image spriteRenderer = this.gameObject.GetComponent<Image>();
            Sprite sp = Sprite.Create(img4, new Rect(0, 0, img4.width, img4.height), new Vector2(0.5f, 0.5f));
            spriteRenderer.sprite = sp;
        }
        else if (this.gameObject.name.Equals("img2"))
        {
            Image spriteRenderer = this.gameObject.GetComponent<Image>();
            // img2 is resized to the size of the Image's current sprite texture, so the Image
            // needs a sprite already. Apply then uploads the change.
            img2.Resize(spriteRenderer.sprite.texture.width, spriteRenderer.sprite.texture.height);
            img2.Apply();
            Sprite sp = Sprite.Create(img2, new Rect(0, 0, img2.width, img2.height), new Vector2(0.5f, 0.5f));
            spriteRenderer.sprite = sp;
        }

        else if (this.gameObject.name.Equals("img3"))
        {
            Image spriteRenderer = this.gameObject.GetComponent<Image>();
            // Like img2, but resized to a fixed 250 by 200.
            img3.Resize(250, 200);
            img3.Apply();
            Sprite sp = Sprite.Create(img3, new Rect(0, 0, img3.width, img3.height), new Vector2(0.5f, 0.5f));
            spriteRenderer.sprite = sp;
        }
    }
}
