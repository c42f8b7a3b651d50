/*
 * Points the app at one server set, checks the client version with the server, then configures the
 * URL-dependent Android helpers before going to "AppInitial". DevServer, QAServer and DemoServer
 * each fill the ServerDefine hosts, pick the UPPay mode and call AfterSetup, which posts the
 * version code and platform to the version check. OnVersionCheckResult starts the app directly
 * unless the reply marks the version invalid and carries data. In that case a message box offers
 * download and, when the update is not enforced, ignore; both routes end in StartApp.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
public class UISelectServer : MonoBehaviour
{
  void DevServer()
  {
    ServerDefine.WebviewHost = "http://dev.example/";
    ServerDefine.GameServerHost = "http://dev.example/";
    ServerDefine.AssetBundleHostBase = "http://devcdn.example:8001/";
    ServerDefine.DownloadHost = "http://dev.example/cdn/";
    ServerDefine.AppQuizGameHost = "http://dev.example/";
    ServerDefine.OauthHost = "http://devoauth.example/";
    ServerDefine.PicHost = "http://devpic.example/";
    AndroidUPPaySetup.DebugMode();
    AfterSetup();
  }
  void QAServer()
  {
    ServerDefine.WebviewHost = "http://qa.example/";
    ServerDefine.GameServerHost = "http://qa.example/";
    ServerDefine.AssetBundleHostBase = "http://qa.example:8001/";
    ServerDefine.DownloadHost = "http://qa.example/cdn/";
    ServerDefine.AppQuizGameHost = "http://qa.example/";
    ServerDefine.OauthHost = "http://oauthqa.example/";
    ServerDefine.PicHost = "http://qapic.example/";
    AndroidUPPaySetup.ReleaseMode();
    AfterSetup();
  }
  void DemoServer()
  {
    ServerDefine.WebviewHost = "http://demo.example/";
    ServerDefine.GameServerHost = "http://demo.example/";
    ServerDefine.AssetBundleHostBase = "http://democdn.example/AssetBundle/";
    ServerDefine.DownloadHost = "http://democdn.example/Download/";
    ServerDefine.AppQuizGameHost = "http://demo.example/";
    ServerDefine.OauthHost = "http://demooauth.example/";
    ServerDefine.PicHost = "http://demopic.example/";
    // Demo servers use UPPay debug mode only when the release source is "Dev".
    if(ReleaseStore.Source == "Dev")
    {
      AndroidUPPaySetup.DebugMode();
    }
    else
    {
      AndroidUPPaySetup.ReleaseMode();
    }
    AfterSetup();
  }
  void AfterSetup()
  {
    if(ReleaseStore.IsChinaMobile())
    {
      // A failure here is logged and the version check still runs.
      try
      {
        ChinaMobile.Initial();
      }
      catch(Exception e)
      {
        Debug.LogException(e);
      }
    }

    var www = IWwwLoaderBase<WwwTextLoader, string>.Create();
    www.Setup.BaseUrl = ServerDefine.VersionCheck;
    www.Setup.Post.Add("version", SystemVersion.Code());
    www.Setup.Post.Add("platform", ReleaseStore.Source);

    www.AddExceptionHandler<UIWwwLoaderManualRetry>();
    www.AddLoading<UIWwwLoading>(null);
    www.OnLoadedFinish += OnVersionCheckResult;
    www.Load();
  }

  void OnVersionCheckResult(string text)
  {
    Dictionary<string, object> response = MiniJSON.Json.Deserialize(text) as Dictionary<string, object>;
    // Text that is not a JSON object deserializes to null, and the app starts without a prompt.
    if (response == null)
    {
      StartApp();
      return;
    }

    // A missing "valid", "is_enforced" or "msg" key throws from the dictionary indexer instead of
    // starting the app.
    if (Convert.ToBoolean(response["valid"]))
    {
      StartApp();
      return;
    }

    Dictionary<string, object> data = response["data"] as Dictionary<string, object>;
    if (data == null)
    {
      StartApp();
      return;
    }
    // For example, valid false, data {"is_enforced": true} and msg "A[NewLine]B" show a forced box
    // reading "A" and "B" on two lines, with only the download button.
    bool isForce = Convert.ToBoolean(data["is_enforced"]);
    string msg = response["msg"].ToString().Replace("[NewLine]", "\n");
    ShowUIVersionCheckMessageBox(isForce, msg);
  }

  void ShowUIVersionCheckMessageBox(bool isForce, string msg)
  {
    UIMessageBox msgBox = UIAlert.AddUIMessageBox("WWW/UIMessageBox");
    UIMessageBoxTextContent content = msgBox.AddContent<UIMessageBoxTextContent>();
    content.ResourcePath = "WWW/UIMessageBoxTextContent";
    content.Text = msg;
    // Enforced updates get no button that leads straight to StartApp.
    if (!isForce)
    {
      UIMessageBoxButton buttonIgnore = msgBox.AddButton<UIMessageBoxButton>();
      buttonIgnore.ResourcePath = "WWW/UIMessageBoxButton";
      buttonIgnore.Text = "忽略";
      buttonIgnore.OnClick += OnIngoreClick;
    }
    UIMessageBoxButton buttonDownLoad = msgBox.AddButton<UIMessageBoxButton>();
    buttonDownLoad.ResourcePath = "WWW/UIMessageBoxButton";
    buttonDownLoad.Text = "下载";
    buttonDownLoad.OnClick += delegate
    {
      
      UIWebBrowser browser = gameObject.AddComponent<UIWebBrowser>();
      browser.Setup.IsWebViewShouldClose = false;
      // Closing the browser also continues into the app, in enforced mode too.
      browser.OnClose += delegate {
        OnIngoreClick();
      };
 
      Dictionary<string, string> query = new Dictionary<string, string>();
      query.Add("version", SystemVersion.Code());
      // Only the display name is URL-escaped here.
      query.Add("display", WWW.EscapeURL(SystemVersion.Name()));
      query.Add("platform", ReleaseStore.Source);

      browser.OpenUrl(ServerDefine.WebviewHost + "appwebview/appUpdatePage?" + QueryString.ToString(query));
    };
    msgBox.Show();
  }
  void OnIngoreClick()
  {
    StartApp();
  }

  void StartApp()
  {
    // China Mobile builds skip push binding; the other helpers are configured in every build.
    if (!ReleaseStore.IsChinaMobile())
    {
      AndroidBaiduPushSetup.SetUrl(ServerDefine.PushBinding);
    }
    AndroidPhotoTakerSetup.UploadUrl(ServerDefine.UploadUrl);
    AndroidUPPaySetup.RecharghCheckUrl(ServerDefine.UPPayRecharghCheckUrl);
    AndroidAppFilter.UpdateAppRecordUrl(ServerDefine.GameServerHost + "lobby/UpdateAppActRecord");
    Teleportation.Goto("AppInitial");
  }
}
