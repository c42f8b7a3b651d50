/*
 * Keeps loaded results in memory by URL for the loaders whose Setup.IsUsedMemoryCache is set; Get gives
 * the default value when nothing is kept under the URL.
 */
using System.Collections.Generic;

public class WwwLoaderMemoryCache<T>
{
    private static Dictionary<string, T> mCache = new Dictionary<string, T>();

    public static T Get(string url)
    {
        T value;
        return mCache.TryGetValue(url, out value) ? value : default(T);
    }

    public static void Set(string url, T value)
    {
        mCache[url] = value;
    }

    public static void Remove(string url)
    {
        mCache.Remove(url);
    }

    public static void Clear()
    {
        mCache.Clear();
    }
}
