using UnityEngine;


/// <summary>
/// Server Config Define
/// </summary>
/// <remarks>
/// 伺服器設定
/// </remarks>
public class ServerDefine
{
    #region Config
    /// <summary>
    /// 遊戲伺服器
    /// </summary>
    public static string GameServerHost = "http://dev.learnapp.example/";
    /// <summary>
    /// 網頁伺服器
    /// </summary>
    public static string WebviewHost = "http://dev.learnapp.example/";
    /// <summary>
    /// 表單資料下載 
    /// </summary>
    public static string DownloadHost = "http://dev.learnapp.example/cdn/";

    /// <summary>
    /// APP 小遊戲伺服器
    /// </summary>
    public static string AppQuizGameHost = "http://203.0.113.10:8001/";

    /// <summary>
    /// Oauth 
    /// </summary>
    public static string OauthHost = "http://devoauth.learnapp.example/";

    /// <summary>
    /// Asset bundle 下載根目錄
    /// </summary>
    public static string AssetBundleHostBase = "http://devcdn.learnapp.example:8001/";

    public static string PicHost = "http://devpic.learnapp.example/";
    #endregion

    #region Computed Props
    /// <summary>
    /// Asset bundle root
    /// </summary>
    /// <remarks>
    /// 根據執行的平台回傳不同的子目錄
    /// </remarks>
    public static string AssetBundleHost
    {
        get
        {
            string platformHost = string.Empty;

            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    platformHost = string.Format("{0}Iphone/", AssetBundleHostBase);
                    break;
                case RuntimePlatform.Android:
                    platformHost = string.Format("{0}Android/", AssetBundleHostBase);
                    break;
                case RuntimePlatform.WindowsEditor:
                    platformHost = string.Format("{0}Iphone/", AssetBundleHostBase);
                    break;
            }

            return platformHost;
        }
    }

    /// <summary>
    /// Webview Login
    /// </summary>
    public static string LoginUrl { get { return WebviewHost + "appwebview/start"; } }
    /// <summary>
    /// Webview Register
    /// </summary>
    public static string RegisterUrl { get { return WebviewHost + "appwebview/bindaccount"; } }
    /// <summary>
    /// Recharge
    /// </summary>
    public static string RecharegeUrl { get { return WebviewHost + "appwebview/starpoints_buy"; } }
    /// <summary>
    /// Parent Menu
    /// </summary>
    public static string ParentCenterUrl { get { return WebviewHost + "appwebview/menu"; } }
    /// <summary>
    /// About to report result
    /// </summary>
    public static string PretestReportUrl { get { return string.Format("{0}appwebview/PretestReport/{1}/1", WebviewHost, PlayerPrefs.GetString("ExamId")); } }
    /// <summary>
    /// About to go parent setup page
    /// </summary>
    public static string PretestParentSetupUrl { get { return string.Format("{0}appwebview/signup_parentsetup?IsFastLogin=true&ExamID={1}", WebviewHost, PlayerPrefs.GetString("ExamId")); } }
    /// <summary>
    /// Add Child
    /// </summary>
    public static string AddChildUrl { get { return WebviewHost + "appwebview/signup_childdata"; } }
    /// <summary>
    /// Buy Child
    /// </summary>
    public static string BuyChildUrl { get { return WebviewHost + "appwebview/buychild"; } }
    /// <summary>
    /// Modify Child
    /// </summary>
    public static string ModifyChildUrl { get { return WebviewHost + "appwebview/setchildinfo"; } }
    /// <summary>
    /// Query Child List
    /// </summary>
    public static string QueryChildListUrl { get { return GameServerHost + "appwebview/home"; } }
    /// <summary>
    /// Query parent setup in game server
    /// </summary>
    public static string QueryParentSetup { get { return GameServerHost + "appservice/getparentsetup"; } }
    /// <summary>
    /// Update manual charging status
    /// </summary>
    public static string BillingQuery { get { return WebviewHost + "appbilling/query"; } }
    /// <summary>
    /// Log China Mobile Billing Request
    /// </summary>
    public static string LogChinaMobileBillingRequest { get { return GameServerHost + "log/ChinaMobileBillingRequest"; } }
    /// <summary>
    /// Log China Mobile Billing Response
    /// </summary>
    public static string LogChinaMobileBillingResponse { get { return GameServerHost + "log/ChinaMobileBillingResponse"; } }
    /// <summary>
    /// Binding Push Token
    /// </summary>
    public static string PushBinding { get { return WebviewHost + "ajax/deviceAdd"; } }
    /// <summary>
    /// Check App is Latest
    /// </summary>
    public static string VersionCheck { get { return WebviewHost + "ajax/AppVersionCheck"; } }
    /// <summary>
    /// 模擬電信計費
    /// </summary>
    /// <remarks>
    /// Oauth 的服務，只回傳錯誤代碼
    /// </remarks>
    public static string MockOauthBilling { get { return OauthHost + "recharge/handle/chinamobile/callback.html"; } }
    /// <summary>
    /// Upload Photo Url 
    /// </summary>
    public static string UploadUrl { get { return WebviewHost + "ajax/EditMemberPhoto"; } }

    /// <summary>
    /// 銀聯近端支付確認
    /// </summary>
    public static string UPPayRecharghCheckUrl { get { return OauthHost + "recharge/handle/chinapay/check.html"; } }
    /// <summary>
    /// Banner Url
    /// </summary>
    public static string BannerUrl { get { return PicHost + "app/banner/child_index.png"; } }
    /// <summary>
    /// How To Leran
    /// </summary>
    public static string HowToLearnUrl { get { return WebviewHost + "appwebview/how_to_earn"; } }
    /// <summary>
    /// Query Star Points
    /// </summary>
    public static string QueryMoneyUrl { get { return GameServerHost + "lobby/GetStarPoint"; } }
    #endregion
}
