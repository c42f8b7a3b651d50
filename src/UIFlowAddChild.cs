/*
 * Runs the add-child flow: child lock first, then a trial registration prompt when the account is
 * in trial, then the add-child screen. When that screen finishes, the cached child list and
 * textures are dropped and a restart notice is sent so the list reloads.
 */
using UnityEngine;

public class UIFlowAddChild : UIFlowChildLock
{
    public void Begin()
    {
        GenUILock("OnReceiveAddChildValidChildLockNotify");
    }

    private void OnReceiveAddChildValidChildLockNotify()
    {
        // With "IsInTrial" set to "1", the add-child screen opens only after the trial box reports
        // a successful registration.
        if (PlayerPrefs.GetString("IsInTrial") == "1")
        {
            GameObject uiIncharge = new GameObject("UIInTrialMessageBox");
            UIInTrialMessageBox uitm = uiIncharge.AddComponent<UIInTrialMessageBox>();
            uitm.OnRegisterSuccess += ShowUIAddChild;
            uitm.Show();
        }
        else
        {
            ShowUIAddChild();
        }
    }

    private void ShowUIAddChild()
    {
        GameObject obj = new GameObject("AddChild");
        UIAddChild childlock = obj.AddComponent<UIAddChild>();
        childlock.OnFinish += () => 
        {
                // Removing the cached child list forces the restarted screen to fetch it again, so
                // the new child appears.
                WwwLoaderMemoryCache<string>.Remove(ServerDefine.QueryChildListUrl);
                WwwLoaderMemoryCache<Texture2D>.Clear();
                // SendMessage reaches the components on this same object, where the restart
                // handler is expected.
                SendMessage("OnReceiveRestartNotifty");
        };
    }
}
