/*
 * Keeps a static list of background setups and a selected index. It can pick one setup at random
 * and loads that setup's background images from streaming assets.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UISuit
{
    public static int SelectedIndex { get { return _selectedIndex; } }

    public void AddSuit(UISuitSetup setup)
    {
        uiSuitList.Add(setup);
    }

    /// <summary>
    /// The upper bound is exclusive, so the index always falls inside the list when the list is
    /// non-empty.
    /// </summary>
    public static void RandomSelect()
    {
        _selectedIndex = Random.Range(0, uiSuitList.Count);
    }

    public static string FileName(string type)
    {
        // If the setup maps the type to "x", the path is "Background/x.png".
        return string.Format("Background/{0}.png", uiSuitList[_selectedIndex].Setup[type]);
    }

    /// <summary>
    /// A path containing "://" is fetched with WWW, and the call blocks until the download is done.
    /// Any other path is read directly from disk.
    /// </summary>
    public static byte[] GetBackgroundBytes(string type)
    {
        string streamingAssetsPath = Path.Combine(Application.streamingAssetsPath, FileName(type));
        if (streamingAssetsPath.Contains("://"))
        {
            WWW www = new WWW(streamingAssetsPath);
            while (!www.isDone) { }
            return www.bytes;
        }
        else
        {
            return File.ReadAllBytes(streamingAssetsPath);
        }
    }

    static int _selectedIndex = 0;

    static List<UISuitSetup> uiSuitList = new List<UISuitSetup>();
}
