/*
 * One resource of an AssetBundleManager, on the object that AddResource makes: its parameters, and the
 * bundle once its AssetBundleLoader has it. Assets gives what the parameters require from the bundle.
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
            yield return new KeyValuePair<string, Object>(require.Key, Bundle.Load(require.Key, require.Value));
        }
    }
}
