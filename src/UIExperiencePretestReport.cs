/*
 * Shows either a pre-test report page or a parent-setup page in a portrait-only web view. A
 * login-success message moves to AccountSelect. A lobby-game notification sets a flag so that
 * destroying this component restores landscape-only orientation.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(WebViewLobbyGameNotify))]
[RequireComponent(typeof(WebViewLoginSuccessReceiver))]
[RequireComponent(typeof(UIWebBrowser))]
public class UIExperiencePretestReport : MonoBehaviour 
{
	private bool mIsGotoGuiz = false;
	private UIWebBrowser _webView;
	/// <summary>
	/// Fetches the component again whenever the cached reference compares as null.
	/// </summary>
	private UIWebBrowser webView {
		get {
			//保留, Android UI隱藏會判斷為null
			if (_webView == null) {
				_webView = GetComponent<UIWebBrowser>();
			}
			return _webView;
		}
	}

	private WebViewLoginSuccessReceiver _loginReceiver;
	private WebViewLoginSuccessReceiver loginReceiver {
		get {
			//保留, Android UI隱藏會判斷為null
			if (_loginReceiver == null) {
				_loginReceiver = GetComponent<WebViewLoginSuccessReceiver>();
			}
			return _loginReceiver;
		}
	}

	void OnDestroy() 
	{
		if(mIsGotoGuiz)
			ScreenOrientationController.LandscapeAndOnlyLandscape();		
	}	
	
	void Start () 
	{
		webView.Setup.IsWebViewShouldClose = false;
		ScreenOrientationController.PortraitAndOnlyPortrait();
		loginReceiver.AfterReceived += AfterReceivedLoginSuccess;

		// The SkipExperiencePretest flow opens the parent-setup page instead of the report.
		if(QuizSaveData.flowControl == QuizFlowControl.SkipExperiencePretest) {
			//先跳過
			webView.OpenUrl(ServerDefine.PretestParentSetupUrl);
		} else {
			webView.OpenUrl(ServerDefine.PretestReportUrl);
		}
	}

	private IEnumerator OnReceiveLobbyGameNotify(UniWebViewMessage message) {
		// Waits one frame before setting the flag that OnDestroy checks.
		yield return null;
		mIsGotoGuiz = true;
	}
	
	private void AfterReceivedLoginSuccess() {
		Teleportation.Goto("AccountSelect");
	}

}
