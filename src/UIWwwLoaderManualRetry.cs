/*
 * Exception handler of a loader: shows a message box that says the connection failed, with a retry
 * button that loads again.
 */
using System;
using UnityEngine;

public class UIWwwLoaderManualRetry : MonoBehaviour
{
    protected virtual string MessageBoxType { get { return "WWW/UIMessageBox"; } }

    public void Show(Exception exception, Action retry)
    {
        UIMessageBox msgBox = UIAlert.AddUIMessageBox(MessageBoxType);
        UIMessageBoxTextContent content = msgBox.AddContent<UIMessageBoxTextContent>();
        content.ResourcePath = "WWW/UIMessageBoxTextContent";
        content.Text = Daemon<CommonData>.Instance.UIContent(400002);
        UIMessageBoxButton button = msgBox.AddButton<UIMessageBoxButton>();
        button.ResourcePath = "WWW/UIMessageBoxButton";
        button.Text = Daemon<CommonData>.Instance.UIContent(400003);
        button.OnClick += retry;
        msgBox.Show();
    }
}
