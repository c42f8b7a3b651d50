/*
 * Shows a large message box with one button and a text, both taken from UI content ids. The button
 * starts registration through the required UIRegister. A register-success notification raises
 * OnRegisterSuccess and destroys this object; closing the box destroys it without the event.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UIRegister))]
public class UIInTrialMessageBox : MonoBehaviour
{
  public event Action OnRegisterSuccess;
  
  public void Show()
  {
    UIMessageBox msgBox = UIAlert.AddUIMessageBox("WWW/UILargeMessageBox");
    UIMessageBoxButton btn = msgBox.AddButton<UIMessageBoxButton>();
    btn.ResourcePath = "WWW/UIMessageBoxButton";
    btn.Text = Daemon<CommonData>.Instance.UIContent(400013);
    btn.OnClick += OnOkClick;

    UIMessageBoxTextContent content = msgBox.AddContent<UIMessageBoxTextContent>();
    content.ResourcePath = "WWW/UIMessageBoxTextContent";
    content.Text = Daemon<CommonData>.Instance.UIContent(400012);
    msgBox.OnCloseClick += OnCancelClick;

    msgBox.Show();
  }

  void OnOkClick()
  {
    // This object stays until the success notification or the close button.
    GetComponent<UIRegister>().Begin();
  }

  void OnReceiveRegisterSuccessNotify()
  {
    if (OnRegisterSuccess != null)
      OnRegisterSuccess();
    Destroy(gameObject);
  }

  void OnCancelClick()
  {
    Destroy(gameObject);
  }
}
