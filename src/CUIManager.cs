/*
 * Creates and configures the game's pop-up windows: message boxes with OK and Cancel buttons, shop
 * confirmation and package detail boxes, a recharge box, a star-point reward window, and the
 * connect, reconnect and waiting indicators. Most public methods are overloads that fill in
 * defaults and funnel into the private _UIMessage or _UIRechargeMessage helpers. Those helpers
 * open a prefab through CUITool.OpenWindow, take its CUIMessageBox and call Init before setting
 * the text. The caller's receiver object and method name are then stored on the box, which reports
 * the outcome later by SendMessage. For delegate-style callbacks the manager registers itself as
 * receiver and keeps the delegate in a field until the box answers.
 */
using UnityEngine;

public class CUIManager : Daemon<CUIManager> 
{
    public EOpenUI m_eOpenUI;
    private CUIMessageBox messageBox;
    private CUIMessageBox.OKEventHandler m_okHander;
    private CUIMessageBox.CloseEventHandler m_reconnectCloseEventHander;
    public bool m_bStateButton =true;
    /// <summary>
    /// Scans every loaded UIAnchor and returns the transform of the first one found whose side is
    /// Center; returns null when there is none, which UIConnect and UIReconnect treat as a reason
    /// to open nothing.
    /// </summary>
    public Transform GetDialogParent()
    {
        Object []list = FindObjectsOfType(typeof(UIAnchor));
        foreach (UIAnchor anchor in list)
        {
            if (anchor.side == UIAnchor.Side.Center)
            {
                return anchor.transform;
            }
        }
        return null;
    }

    public UIStarPointReward UIStarPointReward(GameObject parent, string sMessage)
    {
        UIStarPointReward comp = _UIStarPointRewardDialog(parent, sMessage);
        return comp;
    }

    public CUIPurchaseBuyingMessageBox UIShopConfirmBox(UIShopConfirmBoxParameter param)
    {
        CUIPurchaseBuyingMessageBox msgbox = null;

        // Opened as a message-box window; the parameter object supplies both the parent and the
        // result receiver.
        GameObject go = Daemon<CUITool>.Instance.OpenWindow("AssetBundle/Prefab/UIPurchaseBuyingMessageBox", param.Parent, CUITool.WindowType.WT_MESSAGEBOX, Vector2.zero, Vector3.one);
        if (go != null)
        {
            msgbox = go.GetComponent<CUIPurchaseBuyingMessageBox>();
            if (msgbox != null)
            {
                // Button kind 3 is IDOK | IDCANCEL (1 | 2), so both buttons stay visible; empty
                // labels and null data are passed, and the whole parameter object is kept on
                // Parameter instead, where the box reads it to build its confirmation text.
                msgbox.Init(param.Parent, go, string.Empty, string.Empty, 3, null);
                msgbox.ResultEventReceiver = param.EventReceiver;
                msgbox.CallWhenResult = param.CallWhenResult;
                msgbox.Parameter = param;
            }
        }

        return msgbox;
    }

    /// <summary>
    /// Forwards with null data, so the packet later delivered to callWhenResult carries null in
    /// m_objData.
    /// </summary>
    public CUIMessageBox UIRechargeDialog(Transform parent, GameObject goEventReceiver, string callWhenResult)
    {
        return UIRechargeDialog(parent, null, goEventReceiver, callWhenResult);
    }

    /// <summary>
    /// Empty sOK and sCancel strings and null data are the defaults handed down to the
    /// seven-argument overload.
    /// </summary>
    public CUIMessageBox UIDialog(Transform parent, string text, GameObject goEventReceiver, string callWhenResult)
    {
        return UIDialog(parent, text, string.Empty, string.Empty, null, goEventReceiver, callWhenResult);
    }

    public CUIMessageBox UIDialog(Transform parent, string text, object objData, GameObject goEventReceiver, string callWhenResult)
    {
        return UIDialog(parent, text, string.Empty, string.Empty, objData, goEventReceiver, callWhenResult);
    }

    public CUIMessageBox UIDialog(Transform parent, string text, string sOK, string sCancel, GameObject goEventReceiver, string callWhenResult)
    {
        return UIDialog(parent, text, sOK, sCancel, null, goEventReceiver, callWhenResult);
    }

    public CUIMessageBox UIDialog(Transform parent, string text, string sOK, string sCancel, GameObject goEventReceiver, string callWhenResult,bool forQuitGame)
    {
        return UIDialog(parent, text, sOK, sCancel, null, goEventReceiver, callWhenResult, forQuitGame);
    }

    public CUIPackageDetailBox UIPackageDetailBox(UIShopConfirmBoxParameter param)
    {
        CUIPackageDetailBox msgbox = null;

        // Opened with the window type, not the message-box type used by UIShopConfirmBox, and
        // initialised from the whole parameter object.
        GameObject go = Daemon<CUITool>.Instance.OpenWindow("AssetBundle/Prefab/UIPackageDetailBox", param.Parent, CUITool.WindowType.WT_WINODW, Vector2.zero, Vector3.one);
        if (go != null)
        {
            msgbox = go.GetComponent<CUIPackageDetailBox>();
            if (msgbox != null)
            {
                msgbox.Init(param.Parent, go, param);
                msgbox.ResultEventReceiver = param.EventReceiver;
                msgbox.CallWhenResult = param.CallWhenResult;
            }
        }

        return msgbox;
    }

    /// <summary>
    /// The recharge box takes no caller text; _UIRechargeMessage fills it from a fixed content
    /// entry, and kind 3 shows both buttons.
    /// </summary>
    public CUIMessageBox UIRechargeDialog(Transform parent, object objData, GameObject goEventReceiver, string callWhenResult)
    {
        CUIMessageBox dlg = _UIRechargeMessage(parent, 3, objData);
        if (dlg != null)
        {
            dlg.ResultEventReceiver = goEventReceiver;
            dlg.CallWhenResult = callWhenResult;
        }

        return dlg;
    }

    public CUIMessageBox UIDialog(Transform parent, string text, string sOK, string sCancel, object objData, GameObject goEventReceiver, string callWhenResult)
    {
        // Kind 3 shows OK and Cancel; the receiver and method name are set only when the prefab
        // opened and carried a CUIMessageBox, otherwise null is returned and nothing will ever be
        // called back.
        CUIMessageBox dlg = _UIMessage(parent, text, sOK, sCancel, 3, objData);
        if (dlg != null)
        {
            dlg.ResultEventReceiver = goEventReceiver;
            dlg.CallWhenResult = callWhenResult;
        }

        return dlg;
    }

    public CUIMessageBox UIDialog(Transform parent, string text, string sOK, string sCancel, object objData, GameObject goEventReceiver, string callWhenResult,bool forQuitGame)
    {
        // Same as the overload above, except that forQuitGame is handed through to
        // CUITool.OpenWindow.
        CUIMessageBox dlg = _UIMessage(parent, text, sOK, sCancel, 3, objData,forQuitGame);
        if (dlg != null)
        {
            dlg.ResultEventReceiver = goEventReceiver;
            dlg.CallWhenResult = callWhenResult;
        }

        return dlg;
    }

    /// <summary>
    /// Only one delegate is held at a time, so the stored handler belongs to whichever dialog was
    /// opened through this overload last.
    /// </summary>
    public CUIMessageBox UIDialog(Transform parent, string text, string sOK, string sCancel, CUIMessageBox.OKEventHandler okHandler)
    {
        m_okHander = okHandler;
        // The manager routes the result to itself by method name, so CallWhenUIDialogOK must keep
        // that exact name.
        return UIDialog(parent, text, sOK, sCancel, this.gameObject, "CallWhenUIDialogOK");
    }

    /// <summary>
    /// Runs the stored delegate only for an IDOK result; IDCANCEL or IDCLOSE just drop it, and the
    /// field is cleared in every case so a later dialog cannot fire it.
    /// </summary>
    void CallWhenUIDialogOK(ResultPacket packet)
    {
        if (packet.m_id == CUIMessageBox.IDOK && m_okHander != null)
        {
            m_okHander.Invoke();
        }
        m_okHander = null;
    }

    public CUIMessageBox UIMessage(Transform parent, string text, GameObject goEventReceiver, string callWhenClose)
    {
        return UIMessage(parent, text, string.Empty, goEventReceiver, callWhenClose);
    }

    /// <summary>
    /// Passing IDOK as the button kind hides Cancel, and the receiver is hooked to the close
    /// notification, which fires for OK, Cancel and close alike, instead of to the result packet.
    /// </summary>
    public CUIMessageBox UIMessage(Transform parent, string text, string sOK, GameObject goEventReceiver, string callWhenClose)
    {
        CUIMessageBox dlg = _UIMessage(parent, text, sOK, string.Empty, CUIMessageBox.IDOK, null);
        if (dlg != null)
        {
            dlg.CloseEventReceiver = goEventReceiver;
            dlg.CallWhenClose = callWhenClose;
        }

        return dlg;
    }

    public UIStarPointReward _UIStarPointRewardDialog(GameObject parent, string sMessage)
    {
        UIStarPointReward unit = null;
        // Returns null when the window did not open; when it opened without a UIStarPointReward
        // component, the window is left open and the message is simply not set.
        GameObject go = Daemon<CUITool>.Instance.OpenWindow("AssetBundle/Prefab/UIStarPointReward", parent, CUITool.WindowType.WT_WINODW, Vector2.zero, Vector3.one);
        if (go != null)
        {
            unit = go.GetComponent<UIStarPointReward>();
            if (unit != null)
                unit.Message = sMessage;
        }
        return unit;
    }

    CUIMessageBox _UIRechargeMessage(Transform parent, int iKind, object objData)
    {
        // A null Transform becomes a null GameObject parent and is passed on to OpenWindow and
        // Init unchanged.
        GameObject Parent = null;
        if (parent != null)
        {
            Parent = parent.gameObject;
        }
        CUIMessageBox cUIMsgBox = null;
        GameObject go = Daemon<CUITool>.Instance.OpenWindow("AssetBundle/Prefab/UIRechargeMessageBox", Parent, CUITool.WindowType.WT_MESSAGEBOX, Vector2.zero, Vector3.one);
        if (go != null)
        {
            cUIMsgBox = go.GetComponent<CUIMessageBox>();
            if (cUIMsgBox != null)
            {
                cUIMsgBox.Init(Parent, go, iKind, objData);
                // The text comes from CommonData content 200001, not from the caller.
                cUIMsgBox.Message = Daemon<CommonData>.Instance.UIContent(200001);
            }
        }
        return cUIMsgBox;
    }

    CUIMessageBox _UIMessage(Transform parent, string text, string sOK, string sCancel, int iKind, object objData)
    {
        GameObject Parent = null;
        if (parent != null)
        {
            Parent = parent.gameObject;
        }
        CUIMessageBox cUIMsgBox = null;
        GameObject go = Daemon<CUITool>.Instance.OpenWindow("AssetBundle/Prefab/UIMessageBox",Parent, CUITool.WindowType.WT_MESSAGEBOX, Vector2.zero, Vector3.one);
        if (go != null)
        {
            cUIMsgBox = go.GetComponent<CUIMessageBox>();
            if (cUIMsgBox != null)
            {             
                // Init must precede any use of the box because it records m_instance, which OnOK,
                // OnCancel and OnClose check before they report or destroy anything.
                cUIMsgBox.Init(Parent, go, sOK, sCancel, iKind, objData);
                cUIMsgBox.Message = text;
            }
        }
        return cUIMsgBox;
    }

    CUIMessageBox _UIMessage(Transform parent, string text, string sOK, string sCancel, int iKind, object objData,bool forQuitGame)
    {
        GameObject Parent = null;
        if (parent != null)
        {
            Parent = parent.gameObject;
        }
        CUIMessageBox cUIMsgBox = null;
        // The only difference from the overload above is forQuitGame, passed as an extra
        // OpenWindow argument.
        GameObject go = Daemon<CUITool>.Instance.OpenWindow("AssetBundle/Prefab/UIMessageBox",Parent, CUITool.WindowType.WT_MESSAGEBOX,Vector2.zero,Vector3.one,forQuitGame);
        if (go != null)
        {
            cUIMsgBox = go.GetComponent<CUIMessageBox>();
            if (cUIMsgBox != null)
            {
                cUIMsgBox.Init(Parent, go, sOK, sCancel, iKind, objData);
                cUIMsgBox.Message = text;
            }
        }
        return cUIMsgBox;
    }

    // ================================================================================
    // Connet & Reconnect & Waiting
    // ================================================================================

    /**
     * 小飞机
     * 
     * @return GameObject - UIConnect
     */
    public GameObject UIConnect()
    {
        // Returns null without loading anything when no centre anchor exists.
        Transform parent = GetDialogParent();
        if (parent == null)
        {
            return null;
        }

        // Loaded from Resources rather than through CUITool, then parented under the centre anchor
        // with unit scale.
        Transform instance = (Transform)Instantiate((Transform)Resources.Load("ScenePageData/UICommon/UIConnect", typeof(Transform)));
        instance.parent = parent;
        instance.localScale = Vector3.one;
        instance.localPosition = Vector3.zero;
        // The final local position is (0, 0, -450), replacing the zero position set just above.
        Vector3 pos = Vector3.zero;
        pos.z = -450;
        instance.localPosition = pos;
        return instance.gameObject;
    }

    /// <summary>
    /// Invoked by name through the reconnect box's close notification; the handler is cleared after
    /// it runs, so it fires once.
    /// </summary>
    private void CallWhenReconnectClose()
    {
        if (m_reconnectCloseEventHander != null)
        {
            m_reconnectCloseEventHander.Invoke();
            m_reconnectCloseEventHander = null;
        }
    }

    /**
     * 重连接
     * 
     * @param close - 主动重连关闭回调函数    
     */
    public CUIMessageBox UIReconnect(CUIMessageBox.CloseEventHandler close)
    {
        Transform parent = GetDialogParent();
        if (parent == null)
        {
            return null;
        }

        // Stored before the box opens; if the box fails to open, the handler stays stored until a
        // later reconnect box replaces it.
        m_reconnectCloseEventHander = close;
        // Empty text and the OK-only layout of UIMessage; closing the box in any way reaches
        // CallWhenReconnectClose.
        CUIMessageBox messageBox = UIMessage(parent, string.Empty, this.gameObject, "CallWhenReconnectClose");
        if (messageBox != null)
        {
            // Moved to z = -500 after opening, replacing whatever position OpenWindow chose.
            messageBox.transform.localPosition = new Vector3(0, 0, -500);
        }
        return messageBox;
    }

    /**
     * 等待
     * 
     * @param parent - 父节点
     * @param size - 字体大小      
     */
    public GameObject UIWaiting(Transform parent, int size)
    {
        // Shows the waiting indicator with no text.
        return UIWaiting(parent, string.Empty, size);
    }

    public GameObject UIWaiting(Transform parent, int contentID, int size)
    {
        return null;
    }
    /**
     * 等待
     * 
     * @param parent - 父节点
     * @param text - 文字
     * @param size - 字体大小      
     */
    public GameObject UIWaiting(Transform parent, string text, int size)
    {
        // Returns null if the prefab is missing or cannot be instantiated; parent must not be
        // null, because its own parent and position are read below.
        GameObject obj = Resources.Load("ScenePageData/UICommon/UIWaiting") as GameObject;
        if (obj)
        {
            GameObject go = Instantiate(obj) as GameObject;
            if (go)
            {
                // size scales x and y only while z stays 1, so size 2 gives scale (2, 2, 1).
                Vector3 vec = Vector3.one * (size);
                vec.z = 1.0f;                
                go.name = "UIWaiting";
                // The indicator becomes a sibling of parent, placed at parent's local position,
                // not its child, so parent's own scale does not apply to it.
                go.transform.parent = parent.parent;
                go.transform.localPosition = parent.localPosition;
                go.transform.localScale = vec;
                UILabel label = go.GetComponent<UILabel>();
                // The label is optional; without a UILabel on the prefab root the text is ignored.
                if (label)
                {
                    label.text = text;
                }
                return go;
            }
        }
        return null;
    }
}
