/*
 * One resource of an AssetBundleManager, on the object that AddResource makes: its parameters, and the
 * bundle once its AssetBundleLoader has it. Assets gives what the parameters require from the bundle, or,
 * for a Resource://NAME.unity3d bundle, from the Resources folder AssetBundle/NAME it is built from.
 */
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleResource : MonoBehaviour
{
    public AssetBundleResourceParameters Parameters;
    public AssetBundle Bundle;

    public IEnumerable<KeyValuePair<string, Object>> Assets()
    {
        if (Parameters.Requires == null)
        {
            foreach (Object asset in Bundle.LoadAll())
            {
                yield return new KeyValuePair<string, Object>(asset.name, asset);
            }
            yield break;
        }
        foreach (var require in Parameters.Requires)
        {
            Object asset = Bundle != null ? Bundle.Load(require.Key, require.Value)
                : Resources.Load("AssetBundle/" + System.IO.Path.GetFileNameWithoutExtension(Parameters.LoadParam.Url) + "/" + require.Key, require.Value);
            yield return new KeyValuePair<string, Object>(require.Key, asset);
        }
    }
}
