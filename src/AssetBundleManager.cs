/*
 * Loads asset bundles: each AddResource makes a child object with an AssetBundleResource and its
 * AssetBundleLoader. Load starts the resources not yet started; each asset a loaded resource gives (when
 * IsAutoLoad) raises OnResourceLoaded, and OnFinishLoaded follows once every resource is loaded. Progress
 * is the mean progress of the resources.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleManager : MonoBehaviour
{
    public event Action<string, UnityEngine.Object> OnResourceLoaded;
    public event Action OnFinishLoaded;

    private List<AssetBundleLoader> mLoaders = new List<AssetBundleLoader>();
    private List<AssetBundleLoader> mStarted = new List<AssetBundleLoader>();

    public GameObject AddResource(AssetBundleResourceParameters parameters)
    {
        GameObject go = new GameObject(parameters.LoadParam.Url);
        go.transform.parent = transform;
        go.AddComponent<AssetBundleResource>().Parameters = parameters;
        AssetBundleLoader loader = go.AddComponent<AssetBundleLoader>();
        loader.OnLoaded += OnLoaded;
        mLoaders.Add(loader);
        return go;
    }

    public void Load()
    {
        mLoaders.RemoveAll(loader => loader == null);
        foreach (AssetBundleLoader loader in mLoaders.ToArray())
        {
            if (!mStarted.Contains(loader))
            {
                mStarted.Add(loader);
                loader.Load();
            }
        }
    }

    public void Clear()
    {
        foreach (AssetBundleLoader loader in mLoaders)
        {
            if (loader != null)
            {
                Destroy(loader.gameObject);
            }
        }
        mLoaders.Clear();
        mStarted.Clear();
    }

    public float Progress()
    {
        mLoaders.RemoveAll(loader => loader == null);
        if (mLoaders.Count == 0)
        {
            return 0;
        }
        float sum = 0;
        foreach (AssetBundleLoader loader in mLoaders)
        {
            sum += loader.Progress();
        }
        return sum / mLoaders.Count;
    }

    private void OnLoaded(AssetBundleResource resource)
    {
        if (resource.Parameters.IsAutoLoad)
        {
            foreach (var asset in resource.Assets())
            {
                if (OnResourceLoaded != null)
                {
                    OnResourceLoaded(asset.Key, asset.Value);
                }
            }
        }
        mLoaders.RemoveAll(loader => loader == null);
        if (mLoaders.TrueForAll(loader => loader.IsDone) && OnFinishLoaded != null)
        {
            OnFinishLoaded();
        }
    }
}
