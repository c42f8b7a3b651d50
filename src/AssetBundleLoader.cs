/*
 * Downloads the bundle of the AssetBundleResource on its object through the cache
 * (WWW.LoadFromCacheOrDownload), trying again 5 seconds after an error, then tells the object's scripts
 * (OnReceiveAssetBundleLoadedNotify) and hands the resource to OnLoaded. A Resource:// bundle is not
 * downloaded: its assets come from Resources.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AssetBundleResource))]
public class AssetBundleLoader : MonoBehaviour
{
    public event Action<AssetBundleResource> OnLoaded;
    public bool IsDone { get; private set; }
    private WWW mWww;

    public float Progress()
    {
        if (IsDone)
        {
            return 1;
        }
        return mWww == null || mWww.error != null ? 0 : mWww.progress;
    }

    public void Load()
    {
        StartCoroutine(LoadAsync());
    }

    private IEnumerator LoadAsync()
    {
        AssetBundleResource resource = GetComponent<AssetBundleResource>();
        AssetBundleResourceParameters.Param param = resource.Parameters.LoadParam;
        while (!param.Url.StartsWith("Resource://"))
        {
            mWww = WWW.LoadFromCacheOrDownload(param.Url, param.Version, param.Crc);
            yield return mWww;
            if (mWww.error == null)
            {
                break;
            }
            Debug.LogError(string.Format("{0}: {1}, reload after 5 seconds", param.Url, mWww.error));
            yield return new WaitForSeconds(5);
        }
        resource.Bundle = mWww == null ? null : mWww.assetBundle;
        IsDone = true;
        SendMessage("OnReceiveAssetBundleLoadedNotify", SendMessageOptions.DontRequireReceiver);
        if (OnLoaded != null)
        {
            OnLoaded(resource);
        }
    }
}
