/*
 * Opens the recharge screen after the child-lock check passes. A trial account, where "IsInTrial"
 * is "1", first sees a trial message box and reaches recharge only through OnRegisterSuccess. A
 * finished order is checked by posting its orderId to BillingQuery, and the reply text is shown in
 * a message box. Closing that box, like a VIP finish, plays the star animation, removes the cached
 * money query and reloads PlayerMoney.
 */
using UnityEngine;

public class UIFlowRecharge : UIFlowChildLock {
	
	public void Begin() {
		// Unlike the buying flow, the child-lock prompt is always shown here.
		GenUILock("OnReceiveRechargeValidChildLockNotify");
	}
	
	private void OnReceiveRechargeValidChildLockNotify() {
		if(PlayerPrefs.GetString("IsInTrial") == "1")
		{
			GameObject rechargeObj = new GameObject("UIInTrialMessageBox");
			UIInTrialMessageBox ub = rechargeObj.AddComponent<UIInTrialMessageBox>();
			// Recharge opens only if registration succeeds; closing the trial box without
			// registering ends the flow.
			ub.OnRegisterSuccess += ShowUIRecharge;
			ub.Show();
		} 
		else
		{
			ShowUIRecharge();
		}
	}
	
	private void ShowUIRecharge()
	{
		GameObject rechargeObj = new GameObject("Recharge");
		UIRecharge ur = rechargeObj.AddComponent<UIRecharge>();
        ur.OnFinishRecharge += AfterRecharge;
        // isShowStarAction decides whether the animation plays, but the cache clearing and money
        // reload always happen.
        ur.OnFinishVIP += (bool isShowStarAction) => {
            if (isShowStarAction) {
                GameObject m_AddStar = Instantiate(Resources.Load("AddStarAni")) as GameObject;
                m_AddStar.transform.parent = NGUITools.GetRoot(gameObject).transform;
                m_AddStar.transform.localPosition = Vector3.zero;
                m_AddStar.transform.localScale = Vector3.one;

                m_AddStar.GetComponent<AnimationStar>().AddStarAni(36, true);
            }

            WwwLoaderMemoryCache<string>.Remove(ServerDefine.QueryMoneyUrl);
            // Removing these cached entries keeps the next money and parent-list loads from
            // reusing stored responses.
            WwwLoaderMemoryCache<string>.Remove(ServerDefine.GameServerHost + "lobby/GetParentDisplayListAll");
            PlayerMoney playerMoney = FindObjectOfType<PlayerMoney>();
            if (playerMoney != null) {
                playerMoney.Reload();
            }
        };
        ur.OnError += RechargeError;
	}
	
	private void AfterRecharge(string orderId) {
		// Posts the order ID to the billing query with a loading indicator; the response text goes
		// to AfterVaild.
		WwwTextLoader loader = IWwwLoaderBase<WwwTextLoader, string>.Create();
		loader.Setup.BaseUrl = ServerDefine.BillingQuery;
		loader.Setup.Post.Add("orderId", orderId);
		loader.AddLoading<UIWwwLoading>();
		loader.OnLoadedFinish += AfterVaild;
		loader.Load();
	}
	
	private void AfterVaild(string content) {
		ShowUIMessageBox(content);
	}
	
	private void ShowUIMessageBox(string text) {
		
        UIMessageBox messageBox = UIAlert.AddUIMessageBox("WWW/UIMessageBox");
		
		// The animation and money reload run only when the message box is closed, not when it is
		// shown.
		messageBox.OnCloseClick += () => {

            GameObject m_AddStar = Instantiate(Resources.Load("AddStarAni")) as GameObject;
            m_AddStar.transform.parent = NGUITools.GetRoot(gameObject).transform;
            m_AddStar.transform.localPosition = Vector3.zero;
            m_AddStar.transform.localScale = Vector3.one;

            m_AddStar.GetComponent<AnimationStar>().AddStarAni(36, false);

            WwwLoaderMemoryCache<string>.Remove(ServerDefine.QueryMoneyUrl);

            PlayerMoney playerMoney = FindObjectOfType<PlayerMoney>();

            if (playerMoney != null)
            {
                playerMoney.Reload();
            }
        };

        var messageContent = messageBox.AddContent<UIMessageBoxTextContent>();
        messageContent.ResourcePath = "WWW/UIMessageBoxTextContent";
        messageContent.Text = text;

		messageBox.Show();
	}
	
	private void RechargeError(string message) {
		Daemon<CUIManager>.Instance.UIMessage(transform, message, null, null);
	}
	
}
