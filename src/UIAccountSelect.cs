/*
 * The AccountSelect scene: loads the account's children from QueryChildListUrl into the UIChildList
 * below it, and loads them anew, on a fresh list, on OnReceiveRestartNotifty. Its buttons start adding a
 * child and the parent centre.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add both flow components along with this one, so the GetComponent
/// calls in the click handlers find them.
/// </summary>
[RequireComponent(typeof(UIFlowAddChild))]
[RequireComponent(typeof(UIFlowParentCenter))]
public class UIAccountSelect : MonoBehaviour
{
    void Start()
    {
        LoadChildList();
    }

    void OnReceiveRestartNotifty()
    {
        LoadChildList();
    }

    void OnAddChildClick()
    {
        GetComponent<UIFlowAddChild>().Begin();
    }

    void OnParentCenterClick()
    {
        GetComponent<UIFlowParentCenter>().Begin();
    }

    private void LoadChildList()
    {
        WwwTextLoader loader = WwwTextLoader.Create();
        loader.Setup.BaseUrl = ServerDefine.QueryChildListUrl;
        loader.Setup.Post.Add("uid", PlayerPrefs.GetString("uid"));
        loader.Setup.Post.Add("access_token", PlayerPrefs.GetString("AccessToken"));
        // With the memory cache on, a list already cached under the same Setup.Url is handed back
        // without a request, so a reload may show the earlier list.
        loader.Setup.IsUsedMemoryCache = true;
        loader.AddExceptionHandler<UIWwwLoaderManualRetry>();
        loader.AddLoading<UIWwwLoading>();
        loader.OnLoadedFinish += OnChildListLoaded;
        loader.Load();
    }

    private void OnChildListLoaded(string text)
    {
        // The loader lives on its own object kept across scene loads, so this can run after the
        // scene is gone; a destroyed component compares equal to null, and the return skips the
        // work.
        if (this == null)
        {
            return;
        }
        // The old list is replaced by an empty object with its name, parent, position and scale,
        // so the children are built on a new UIChildList rather than over the old one's items.
        UIChildList old = GetComponentInChildren<UIChildList>();
        GameObject list = new GameObject(old.name);
        list.transform.parent = old.transform.parent;
        list.transform.localPosition = old.transform.localPosition;
        list.transform.localScale = old.transform.localScale;
        Destroy(old.gameObject);
        UIChildList childList = list.AddComponent<UIChildList>();
        // An answer that is not a JSON array, or does not parse, gives an empty list.
        childList.Setups = MiniJSON.Json.Deserialize(text) as List<object> ?? new List<object>();
    }
}
