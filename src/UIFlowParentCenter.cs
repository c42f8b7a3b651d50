/*
 * Opens the parent center after the child lock is passed and reacts to its events. A child-list
 * refresh drops the cached list and textures and sends a restart notice. A finished recharge posts
 * the order id to the billing query and shows its reply in a message box; closing that box plays a
 * star animation and reloads the money display.
 */
using UnityEngine;

public class UIFlowParentCenter : UIFlowChildLock
{
    public void Begin()
    {
        GenUILock("OnReceiveParentCenterValidChildLockNotify");
    }

    private void OnReceiveParentCenterValidChildLockNotify()
    {
        // Called by name from the child lock through UIFlowChildLock.
        ShowUIParentSenter();
    }

    private void ShowUIParentSenter()
    {
        GameObject go = new GameObject("ParentCenter");
        UIParentCenter pc = go.AddComponent<UIParentCenter>();
        pc.OnRefreshChildList += OnRefreshChildList;
        pc.OnFinishRecharge += AfterRecharge;
    }

    private void OnRefreshChildList()
    {
        WwwLoaderMemoryCache<string>.Remove(ServerDefine.QueryChildListUrl);
        WwwLoaderMemoryCache<Texture2D>.Clear();
        SendMessage("OnReceiveRestartNotifty");
    }

    private void AfterRecharge(string orderId)
    {
        WwwTextLoader query = WwwTextLoader.Create();
        query.Setup.BaseUrl = ServerDefine.BillingQuery;
        // The order id is sent as a POST field to the billing query URL; the server's reply text
        // is shown as is.
        query.Setup.Post.Add("orderId", orderId);
        // Shows a loading indicator while the query runs.
        query.AddLoading<UIWwwLoading>();
        query.OnLoadedFinish += AfterVaild;
        query.Load();
    }

    private void AfterVaild(string content)
    {
        ShowUIMessageBox(content);
    }

    private void ShowUIMessageBox(string text)
    {
        UIMessageBox messagebox = UIAlert.AddUIMessageBox("WWW/UIMessageBox");
        messagebox.OnCloseClick += () => {
            GameObject aniStar = Object.Instantiate(Resources.Load("AddStarAni")) as GameObject;
            // The animation is parented to this object's UI root and reset to its origin and unit
            // scale so it shows in the root's space.
            aniStar.transform.parent = NGUITools.GetRoot(gameObject).transform;
            aniStar.transform.localPosition = Vector3.zero;
            aniStar.transform.localScale = Vector3.one;
            aniStar.GetComponent<AnimationStar>().AddStarAni(36, false);

            // Dropping the cached money response makes PlayerMoney.Reload fetch the new balance;
            // nothing reloads if no PlayerMoney exists.
            WwwLoaderMemoryCache<string>.Remove(ServerDefine.QueryMoneyUrl);
            var pm = FindObjectOfType<PlayerMoney>();
            if (pm != null) { pm.Reload(); }
        };
        UIMessageBoxTextContent content = messagebox.AddContent<UIMessageBoxTextContent>();
        content.ResourcePath = "WWW/UIMessageBoxTextContent";
        content.Text = text;
        messagebox.Show();
    }
}
