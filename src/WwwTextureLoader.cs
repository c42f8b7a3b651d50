/*
 * Loads Setup's URL as a picture over WWW; a WWW error is thrown, so the loader's exception handling
 * takes it.
 */
using System;
using System.Collections;
using UnityEngine;

public class WwwTextureLoader : IWwwLoaderBase<WwwTextureLoader, Texture2D>
{
    protected override IEnumerator LoadAsync()
    {
        WWW www = CreateWWW();
        yield return www;
        if (www.error != null)
        {
            throw new Exception(string.Format("{0}: {1}", Setup.Url, www.error));
        }
        yield return www.texture;
    }
}
