/*
 * Test panel that posts a fixed uid to the child-list URL with a text loader and logs the response
 * text.
 */
using UnityEngine;

public class UIUnitTestAndroidHttpLoader : UIUnitTestBase
{
    /// <summary>
    /// The host is set here so that ServerDefine.QueryChildListUrl is built against it before any
    /// query runs.
    /// </summary>
    void Awake()
    {
        ServerDefine.GameServerHost = "http://dev.server.example/";
    }

    public override void OnGUILayout()
    {
        if (GUILayout.Button("QueryChildList", GUILayoutDefine.Options))
        {
            QueryChildList();
        }
    }

    void QueryChildList()
    {
        AndroidHttpTextLoader loader = AndroidHttpLoader<AndroidHttpTextLoader, string>.Create();
        loader.BaseUrl(ServerDefine.QueryChildListUrl);
        loader.AddPost("uid", "39");
        loader.OnLoadedFinish += (obj) =>
        {
            Debug.Log(obj);
        };
        loader.Load();
    }
}
