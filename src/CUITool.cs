/*
 * Tracks which pop-up windows are open by asset name and creates them from prefabs under
 * Resources. OpenWindow refuses a name that is already listed. It also refuses when both that name
 * and an open one are keys of m_MainMenuMap. It then finds a UI root and a parent, instantiates
 * the prefab and gives it a local z from its WindowType. The window's CUIWindow component calls
 * OnRelease when it is destroyed, and that call frees the name so the window can be opened again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;


public class CUITool : Daemon<CUITool>
{
    /// <summary>
    /// Chooses the local z depth that OpenWindow gives to the new window.
    /// </summary>
    public enum WindowType
    {
        WT_WINODW,
        WT_MESSAGEBOX,
        WT_INGAMEPURCHASE
    }

    /// <summary>
    /// Each type has its own z, so ordinary windows, message boxes and purchase windows sit at
    /// distinct depths under the same parent.
    /// </summary>
    private const float WINDOW_ZORDER = -100;
    private const float MESSAGEBOX_ZORDER = -200;
    private const float INGAMEPURCHASE_ZORDER = -300;

    /// <summary>
    /// Names of windows that are open or reserved. OpenWindow adds a name only on success, and
    /// OnRelease removes it.
    /// </summary>
    private List<string> m_assetList = new List<string>();
    /// <summary>
    /// Only the keys are read: no two names that are both keys may be open at the same time.
    /// </summary>
    private Dictionary<string, string> m_MainMenuMap = new Dictionary<string, string>();

    private void Start()
    {
        m_MainMenuMap.Add("ScenePageData/UICommon/UIMessageBox", "MainMenu");
    }

    /// <summary>
    /// Reserves a name without creating anything and returns false on a duplicate or a group clash.
    /// Call OnRelease later, or the name stays blocked.
    /// </summary>
    public bool OpenWindow(string assetName)
    {
        if (m_assetList.Contains(assetName))
            return false;

        for (int i = 0; i < m_assetList.Count; i++)
        {
            if (m_MainMenuMap.ContainsKey(m_assetList[i]) &&
                m_MainMenuMap.ContainsKey(assetName))
                return false;
        }

        m_assetList.Add(assetName);
        return true;
    }

    /// <summary>
    /// Returns the new window, or null when the name is blocked, no UI root is found or the prefab
    /// fails to load.
    /// </summary>
    public GameObject OpenWindow(string assetName, GameObject parent, CUITool.WindowType type,
        Vector2 v2Position, Vector3 v3Scale)
    {
        if (m_assetList.Contains(assetName))
            return null;

        for (int i = 0; i < m_assetList.Count; i++)
        {
            if (m_MainMenuMap.ContainsKey(m_assetList[i]) &&
                m_MainMenuMap.ContainsKey(assetName))
                return null;
        }

        // The root comes from the given parent if there is one; otherwise it is searched for by
        // name, trying two spellings in turn.
        GameObject root = null;
        if (parent != null)
            root = NGUITools.GetRoot(parent);

        if (root == null)
        {
            root = GameObject.Find("UI Root (2D)");
            if (root == null)
            {
                root = GameObject.Find("UI_Root(2D)");
                if (root == null)
                {
                    Debug.LogError("UI Root not found");
                    return null;
                }	
            }
        }

        if (parent == null)
        {
            // With no parent given, the first UIAnchor under the root whose side is Center becomes
            // the parent.
            UIAnchor[] ancorList = root.GetComponentsInChildren<UIAnchor>();
            foreach (var ancor in ancorList)
            {
                if (ancor.side == UIAnchor.Side.Center)
                {
                    parent = ancor.gameObject;
                    break;
                }
            }
        }

        GameObject goAsset = GetUIAsset(assetName);
        if (goAsset)
        {
            GameObject goWindow = Instantiate(goAsset) as GameObject;
            Transform trWindow = goWindow.transform;
            trWindow.parent = parent.transform;

            float z = 0;
            switch (type)
            {
                case WindowType.WT_WINODW :
                    z = WINDOW_ZORDER;
                    break;
                case WindowType.WT_MESSAGEBOX :
                    z = MESSAGEBOX_ZORDER;
                    break;
                case WindowType.WT_INGAMEPURCHASE :
                    z = INGAMEPURCHASE_ZORDER;
                    break;
            }

            trWindow.localPosition = new Vector3(v2Position.x, v2Position.y, z);
            trWindow.localScale = v3Scale;

            // The prefab must carry CUIWindow, because its release callback is what later frees
            // this name.
            CUIWindow wnd = trWindow.GetComponent<CUIWindow>();
            wnd.AssetName = assetName;
            wnd.OnReleaseHandler = OnRelease;
            // The name is recorded only after the window exists, so a failed load leaves nothing
            // to release.
            m_assetList.Add(assetName);
            return trWindow.gameObject;
        }
        else
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0} not found", assetName);
            Debug.LogError(sb.ToString());
            sb = null;
            return null;
        }
    }
    /// <summary>
    /// When forQuitGame is true the window is tracked under a suffixed name, so one copy can be
    /// open beside the ordinary one. For example, "UIMessageBox" is tracked as
    /// "UIMessageBoxForQuitGame".
    /// </summary>
    public GameObject OpenWindow(string assetName, GameObject parent, CUITool.WindowType type,
    Vector2 v2Position, Vector3 v3Scale, bool forQuitGame)
    {
        string strAssetName = string.Empty;
        if (forQuitGame)
        {
            strAssetName = assetName + "ForQuitGame";
        }
        else
        {
            strAssetName = assetName;
        }

        if (m_assetList.Contains(strAssetName))
            return null;

        for (int i = 0; i < m_assetList.Count; i++)
        {
            if (m_MainMenuMap.ContainsKey(m_assetList[i]) &&
                m_MainMenuMap.ContainsKey(strAssetName))
                return null;
        }

        GameObject root = null;
        if (parent != null)
            root = NGUITools.GetRoot(parent);

        if (root == null)
        {
            root = GameObject.Find("UI Root (2D)");
            if (root == null)
            {
                root = GameObject.Find("UI_Root(2D)");
                if (root == null)
                {
                    Debug.LogError("UI Root not found");
                    return null;
                }	
            }
        }

        if (parent == null)
        {
            UIAnchor[] ancorList = root.GetComponentsInChildren<UIAnchor>();
            foreach (var ancor in ancorList)
            {
                if (ancor.side == UIAnchor.Side.Center)
                {
                    parent = ancor.gameObject;
                    break;
                }
            }
        }

        // The prefab is still loaded by the plain name; only the tracked name carries the suffix.
        GameObject goAsset = GetUIAsset(assetName);
        if (goAsset)
        {
            GameObject goWindow = Instantiate(goAsset) as GameObject;
            Transform trWindow = goWindow.transform;
            trWindow.parent = parent.transform;

            float z = 0;
            switch (type)
            {
                case WindowType.WT_WINODW:
                    z = WINDOW_ZORDER;
                    break;
                case WindowType.WT_MESSAGEBOX:
                    z = MESSAGEBOX_ZORDER;
                    break;
                case WindowType.WT_INGAMEPURCHASE:
                    z = INGAMEPURCHASE_ZORDER;
                    break;
            }

            trWindow.localPosition = new Vector3(v2Position.x, v2Position.y, z);
            trWindow.localScale = v3Scale;

            CUIWindow wnd = trWindow.GetComponent<CUIWindow>();
            // The window releases the suffixed name, so the matching entry is the one removed.
            wnd.AssetName = strAssetName;
            wnd.OnReleaseHandler = OnRelease;
            m_assetList.Add(strAssetName);
            return trWindow.gameObject;
        }
        else
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0} not found", assetName);
            Debug.LogError(sb.ToString());
            sb = null;
            return null;
        }
    }

    public GameObject GetUIAsset(string assetName)
    {
        // The path is relative to a Resources folder; the result is null when nothing loads there
        // or the asset is not a GameObject.
        return Resources.Load(assetName) as GameObject;
    }

    public void OnRelease(string assetName)
    {
        // Removes one occurrence; a name that is not listed is ignored.
        m_assetList.Remove(assetName);
    }
}
