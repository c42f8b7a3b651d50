/*
 * Runs the purchase flow for SelectedItem. Begin asks for the child lock only when buying is
 * locked. A package item then shows a detail box before the confirmation box, while a single item
 * goes straight to confirmation. An OK result sends UpdateItemListID with the item, and the finish
 * notification closes the box and clears the selection.
 */
using UnityEngine;

public class UIFlowBuyingProduct : UIFlowChildLock{
	//伺服器因為審核又多了一道審核所以變成: 直接購買流程
	public GameObject SelectedItem;
	//流程使用的物件
	public int StarPointNumber;
	
	private StorelItemAttacher attacher {
		get {
			// The component is looked up on every access, so SelectedItem must be set before the
			// flow starts.
			return SelectedItem.GetComponent<StorelItemAttacher>();
		}
	}
	
	private CUIPurchaseBuyingMessageBox messageBox;
	
	public void Begin() {
		
        if (ParentSetting.IsBuyLock())
        {
			GenUILock("OnReceiveBuyingProductValidChildLockNotify");
		}
		else 
		{
			OnReceiveBuyingProductValidChildLockNotify();
		}
	}
	
	private void OnReceiveBuyingProductValidChildLockNotify() {
		//是單一道具直接下一步驟
		if(attacher.IsPackage) {
			//是套裝道具顯示是否下個步驟.
			GameObject root = NGUITools.GetRoot(gameObject);
					
			UIShopConfirmBoxParameter param = new UIShopConfirmBoxParameter();
			param.Attacher = attacher;
			param.Parent = root;
			param.EventReceiver = gameObject;
			// Callbacks are named by string and delivered to EventReceiver, so renaming these
			// methods breaks the flow.
			param.CallWhenResult = "OnReceiveBuyingPackageNotify";
			
			Daemon<CUIManager>.Instance.UIPackageDetailBox(param);
		} else {
			OnReceiveBuyingPackageNotify();
		}
		
		
		
	}
	
	private void OnReceiveBuyingPackageNotify() {
		GameObject root = NGUITools.GetRoot(gameObject);
		UIShopConfirmBoxParameter param = new UIShopConfirmBoxParameter();
		param.Attacher = attacher;
		param.Parent = root;
		param.EventReceiver = gameObject;
		param.CallWhenResult = "OnReceiveBuyingOKNotify";
		
		messageBox = Daemon<CUIManager>.Instance.UIShopConfirmBox(param);
		
	}
	
	private void OnReceiveBuyingOKNotify(ResultPacket resultOK) {
		
  		// Any result other than IDOK ends the flow silently, leaving messageBox and SelectedItem
  		// as they are.
  		if(resultOK.m_id == CUIMessageBox.IDOK)
		{
            SendMessage("UpdateItemListID", SelectedItem);
		}
	}
	
	private void OnReceiveBuyingFinishNotify() {
		//Recharge Finish
		if (messageBox != null) {
			messageBox.DestroyMessageBox();
			messageBox = null;
		}
		
		SelectedItem = null;
	}
}
