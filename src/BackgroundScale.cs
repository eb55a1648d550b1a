/*
 * Stretches a sprite to fill the main orthographic camera's view at any screen aspect. Each axis
 * is scaled on its own, so the sprite's aspect is not kept.
 */
using UnityEngine;

/*
 * Scale Background รองรับทุกความละเอียด
 * */

public class BackgroundScale : MonoBehaviour
{
    void Start()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        Vector3 sc = transform.localScale;

        float heightSprite, heightWanted;
        float widthSprite, widthWanted;
        float ratioScaleHeight, ratioScaleWidth;

        heightSprite = sr.bounds.size.y;
        widthSprite = sr.bounds.size.x;

        // An orthographic size is half the view height, hence the factor of 2.
        heightWanted = Camera.main.orthographicSize * 2.0f;
        widthWanted = heightWanted * Screen.width / Screen.height;

        sc.y = heightWanted / heightSprite;
        sc.x = widthWanted / widthSprite;

        transform.localScale = sc;
    }
}
