/*
 * Sets UIStretch's initial size to the pixel size of the texture shown, so stretching starts from
 * the image's own dimensions.
 */
using UnityEngine;

public class UISplashTexture : MonoBehaviour
{
    void Start()
    {
        UITexture texture = GetComponent<UITexture>();
        UIStretch stretch = GetComponent<UIStretch>();
        // Requires a UITexture with a mainTexture and a UIStretch on the same object.
        stretch.initialSize = new Vector2(texture.mainTexture.width, texture.mainTexture.height);
    }
}
