/*
 * Test panel. Open builds a message box from resource paths with one button and one text block,
 * then shows it. ChildLock adds a UIFlowChildLock component and sends it GenUILock.
 */
using UnityEngine;

public class UIUnitTestMessageBox : UIUnitTestBase
{
    public override void OnGUILayout()
    {
        if (GUILayout.Button("Open", GUILayoutDefine.Options))
        {
            // The button and content are configured before Show, so the message box displays them
            // when it opens.
            var uiMessageBox = UIAlert.AddUIMessageBox("WWW/UIMessageBox");
            var uiMessageBoxButton = uiMessageBox.AddButton<UIMessageBoxButton>();
            uiMessageBoxButton.ResourcePath = "WWW/UIMessageBoxButton";
            uiMessageBoxButton.Text = "ABA";
            var uiMessageBoxTextContent = uiMessageBox.AddContent<UIMessageBoxTextContent>();
            uiMessageBoxTextContent.ResourcePath = "WWW/UIMessageBoxTextLeftContent";
            uiMessageBoxTextContent.Text = "Testsadsaxzxzcxzcxzcxzczxczxczxcdasd\nasdasdazczxczczxcsds";
            uiMessageBox.Show();
        }
        if (GUILayout.Button("ChildLock", GUILayoutDefine.Options))
        {	
			UIFlowChildLock lockFlow = gameObject.AddComponent<UIFlowChildLock>();
			// SendMessage calls GenUILock by name on every component of this GameObject, passing
			// an empty string.
			lockFlow.SendMessage("GenUILock", string.Empty);
        }
    }
}
