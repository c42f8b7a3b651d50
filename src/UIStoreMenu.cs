/*
 * Builds the store grid from the product list the server returns, with one item per product named
 * by StorelItemAttacher and the product IDs remembered in YW.NewStoreList. Items are sorted by
 * name, whose first character is a product-type digit. SetTag then inserts a header (_y) and blank
 * spacer objects (_z) so each type starts its own block, and ListTagClear strips them again.
 * Tapping an item hands it to the required UIFlowBuyingProduct along with the current star points.
 * UpdateItemListID merges the bought item IDs into the owned lists and posts them to the server;
 * on a confirmed purchase it patches the cached display list, removes the item and rebuilds the
 * tags.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using WebService;

[RequireComponent(typeof(UIFlowBuyingProduct))]
public class UIStoreMenu : UILobbyMenu
{
	private string _BuyingProductID = string.Empty;
	private string _BuyingProductPrice = string.Empty;
	private string _BuyingProductName = string.Empty;
	private string _BuyingProductItemType = string.Empty;
	private string _BuyingProductItemIDList = string.Empty;
	
	private GameObject _BuyingProductItem;
	
	public UISprite NoProductSprite;
	
	public UIScrollBar ScrollBar;
	
	/// <summary>
	/// Number of product items shown; it is set after building, decremented after each purchase,
	/// and drives the no-product sprite.
	/// </summary>
	private int _ItemCount;
	
	private CUIPurchaseBuyingMessageBox _BuyingMessageBox;
	private CUIPackageDetailBox _PackageDetailBox;

	private float _StoryTagScrollValue;
	
	/// <summary>
	/// Product items sorted by name, without headers or spacers; SetTag walks it, and a purchase
	/// removes the bought item from it.
	/// </summary>
	List<GameObject> StoreItemList = new List<GameObject>();
	/// <summary>
	/// Type digit whose items currently carry the 0- marker in their names; SetTag also uses it to
	/// pick the header for items whose name starts with 0.
	/// </summary>
	int OnTopProductType = 1;
	
	private void Awake()
	{
		PrefabName = "StoreItemPrefab";
		base.Awake();
		// Two products per row, which CaculateBackgroundScale relies on when it counts rows.
		list.maxPerLine = 2;
	}
	
	public override void fnCallBack(CWebServiceResult result)
	{
		// An error, an empty body or an empty object leaves the grid as it is.
		if (result != null && !result.IsError && (result.jsonValue.ToString() != string.Empty) && (result.jsonValue.ToString() != "{}")) {
			List<object> json_value_list = result.jsonValue.GetList();
			RefreshItem(json_value_list);
		}
	}
	
	public void RefreshItem(List<object> json_value_list)
	{
		if (list == null) {
			return;
		}
		
		if ((json_value_list == null) || (json_value_list.Count == 0)) {
			// With no products, the no-product sprite is shown and existing children are left in
			// place.
			ShowNoProduct(0);
			ItemCallBackComplete();
			return;
		}
		
		// Old children are cleared before the new set is built, so items are not doubled.
		ListItemClear(0);
		StoreItemList.Clear();
		
        //建立STORE列表
		int Counter = 0;
		
		CJsonValue jsonStore = new CJsonValue(PlayerPrefs.GetString("YW.NewStoreList"));
		List<object> lisStore = jsonStore.GetList();

        for (int i = 0; i < json_value_list.Count ; i++)
        {

            Dictionary<string, object> json_value = (Dictionary<string, object>)json_value_list[i];
                if (ItemPrefab)
                {
                    GameObject content = Instantiate(ItemPrefab) as GameObject;
                    if (content)
                    {
                        content.transform.parent = list.gameObject.transform;
                        content.transform.localScale = Vector3.one;
                        content.transform.localPosition = Vector3.zero;

                        // Taps on the item are sent to this menu.
                        content.GetComponent<UIButtonMessage>().target = gameObject;


                        // Attach builds the item from its product map and counter and gives the
                        // object its name, from which the product ID is read back below.
                        StorelItemAttacher StoreItem = content.AddComponent<StorelItemAttacher>();
                        StoreItem.Item = content;
                        StoreItem.ItemMap = json_value;
                        StoreItem.Counter = Counter;
                        StoreItem.Attach();


                        StartCoroutine(LoadItemImage(json_value["Image"].ToString(), content, 1.0f));
                        Counter++;

                        // The ID is everything after the first underscore; a name without one
                        // gives IndexOf -1, so the whole name is used.
                        string ProductID = content.name.Substring(content.name.IndexOf("_") + 1);
                        // YW.NewStoreList keeps each product ID once across refreshes.
                        if (!lisStore.Contains(ProductID))
                        {
                            lisStore.Add(ProductID);
                        }
                    }
                }
        }
        _ItemCount = Counter;
		CaculateBackgroundScale(Counter);
		ShowNoProduct(Counter);
		
		string NewJsonStoreList = Json.Serialize(lisStore);
		PlayerPrefs.SetString("YW.NewStoreList", NewJsonStoreList);
		
		list.Reposition();

		//Set Product Tag
		for(int i = 0; i < list.transform.childCount; i++){
			StoreItemList.Add(list.transform.GetChild(i).gameObject);
		}
		
		// Sorting by name groups the items by their leading type digit before headers are
		// inserted.
		StoreItemList.Sort(SortByName);
		SetTag(StoreItemList);
		
		ItemCallBackComplete();
	}
	
	int SortByName(GameObject a, GameObject b) {
		return string.Compare(a.name, b.name);
	}

	public override void OnClick(GameObject button)
	{
		// Clears the item's new marker, then starts the buying flow with the selected item and the
		// star points shown in the lobby.
		button.GetComponent<UINewTag>().OnNewItemClick();
		UIFlowBuyingProduct FlowProduct = this.GetComponent<UIFlowBuyingProduct>();
		
		FlowProduct.SelectedItem = button;
		// The label text must be a plain integer, or Convert.ToInt32 throws.
		FlowProduct.StarPointNumber = System.Convert.ToInt32(Lobby.StarPointNumber.text);
		
		FlowProduct.Begin();
	}
	
	//Caculate scale of background
	private void CaculateBackgroundScale(int ItemCount)
	{
		// Grows the background once there is more than one row, with extra rows equal to rows
		// minus 1. Five items give 5%2=1, so 0 plus 5/2 = 2 extra rows and a height of
		// 330+580=910; four items give -1+2=1 and a height of 620.
		if (ItemCount > list.maxPerLine) {
			int extraItemCount = ((ItemCount%list.maxPerLine) > 0) ? 0: -1;
			extraItemCount += (ItemCount/(int)list.maxPerLine);
			
			Transform bg = this.gameObject.transform.FindChild("Background");
			bg.localScale = new Vector3(bg.localScale.x, 330 + (290 * extraItemCount));
		}
	}

	public void UpdateItemListID(GameObject selectedItem)
	{
		StorelItemAttacher attacher = selectedItem.GetComponent<StorelItemAttacher>();
		string ProductID = attacher.ProductID;
		string ItemType = attacher.ItemType;
		
		string strBuyingItem = string.Empty;
		// A package lists its item IDs separated by commas; a single product has one ItemID, which
		// Split returns as a one-element array.
		if (attacher.IsPackage) {
			strBuyingItem = attacher.ItemIDList;
		} else {
			strBuyingItem = attacher.ItemID;
		}
		
		CJsonValue jsonClassroom = new CJsonValue(PlayerPrefs.GetString("ELSANO.ClassroomList"));
		CJsonValue jsonSong = new CJsonValue(PlayerPrefs.GetString("YW.SongList"));
		CJsonValue jsonStory = new CJsonValue(PlayerPrefs.GetString("YW.StoryList"));
		CJsonValue jsonPurchase = new CJsonValue(PlayerPrefs.GetString("YW.PurchaseList"));
		
		List<object> lisClassroom = jsonClassroom.GetList();
		List<object> lisSong = jsonSong.GetList();
		List<object> lisStory = jsonStory.GetList();
		List<object> lisPurchase = jsonPurchase.GetList();
		
		// Both new-purchase lists are emptied so that only IDs added by this purchase get marked
		// as new in the song and story menus.
		Lobby.SongsMenu.NewBuySongList.Clear();
		Lobby.StoriesMenu.NewBuyStoryList.Clear();
		
		string[] ItemPack = strBuyingItem.Split(new char[] { ',' });
		
		foreach (string ItemID in ItemPack) {
			// Type game maps to the classroom list. Only IDs not already owned flag the lobby to
			// append that type, and any other type changes nothing.
			if (ItemType == "game") {
				if (!lisClassroom.Contains(ItemID)) {
					Lobby.SetNeedAppend(EItemType.classroom);
					lisClassroom.Add(ItemID);
				}
			} else if (ItemType == "song") {
				if (!lisSong.Contains(ItemID)) {
					Lobby.SetNeedAppend(EItemType.song);
					lisSong.Add(ItemID);
					Lobby.SongsMenu.NewBuySongList.Add(ItemID);
				}
			} else if (ItemType == "story") {
				if (!lisStory.Contains(ItemID)) {
					Lobby.SetNeedAppend(EItemType.story);
					lisStory.Add(ItemID);
					Lobby.StoriesMenu.NewBuyStoryList.Add(ItemID);
				}
			}
		}
		

		// The product joins the purchase list only once; a repeat purchase leaves both the list
		// and the store flag untouched.
		if (!lisPurchase.Contains(ProductID)) {
			lisPurchase.Add(ProductID);
            Lobby.SetNeedAppend(EItemType.store);
		}
		
		Dictionary<string, string> PostValue = new Dictionary<string, string>();
		
		// The post body carries only the owned list of the bought type, plus the purchase list,
		// member, product and type.
		if (ItemType == "game") {
			string ClassroomListID = Json.Serialize(lisClassroom);
			PostValue.Add("ClassroomListID", ClassroomListID);
		} else if (ItemType == "song") {
			string SongListID = Json.Serialize(lisSong);
			PostValue.Add("SongListID", SongListID);
		} else if (ItemType == "story") {
			string StoryListID = Json.Serialize(lisStory);
			PostValue.Add("StoryListID", StoryListID);
		}
		
		string PurchaseListID = Json.Serialize(lisPurchase);
		PostValue.Add("PurchaseListID", PurchaseListID);
		PostValue.Add("MemberID", Lobby.GetUID);
		PostValue.Add("ProductID", ProductID);
		PostValue.Add("BuyType", ItemType);
		
		string PostJson = Json.Serialize(PostValue);
		
		CWebService.RequestWithConnectUI("lobby/UpdateParentDisplayList", PostJson, false, (UpdateResult) => {
			// Sent before any result check, so components on this object learn that the request
			// finished whatever the outcome.
			SendMessage("OnReceiveBuyingFinishNotify");
			// A reply of exactly this text means the price could not be paid. A StartPrice other
			// than 0 marks a star-priced product, so the star-shortage box offers a help page;
			// otherwise a balance box offers recharge.
			if (UpdateResult != null && UpdateResult.jsonValue.ToString() == "Not Enough StartPoint") {
				if(attacher.StartPrice != "0")
                {
                    UIMessageBox box = UIAlert.AddUIMessageBox("WWW/UIMessageBox");
                    UIMessageBoxTextContent textContent = box.AddContent<UIMessageBoxTextContent>();
                    textContent.ResourcePath = "WWW/UIMessageBoxTextContent";
                    textContent.Text = "您的星点不足，请宝贝在乐学堂中努力学习\n完成知识点，赚取更多的星点吧！";
                    UIMessageBoxButton howToButton = box.AddButton<UIMessageBoxButton>();
                    howToButton.ResourcePath = "WWW/UIMessageBoxButton";
                    howToButton.Text = "如何获取更多";
                    howToButton.OnClick += () => {
                        GameObject browserObject = new GameObject();
                        UIWebBrowser browser = browserObject.AddComponent<UIWebBrowser>();
                        // The help page opens in a new browser object, and the box is then
                        // destroyed.
                        browser.OpenUrl(ServerDefine.HowToLearnUrl);
                        Destroy(box.gameObject);
                    };
                    box.Show();
				}
				else
                {
                    UIMessageBox box = UIAlert.AddUIMessageBox("WWW/UIMessageBox");
                    UIMessageBoxTextContent textContent = box.AddContent<UIMessageBoxTextContent>();
                    textContent.ResourcePath = "WWW/UIMessageBoxTextContent";
                    textContent.Text = "余额不足";
                    UIMessageBoxButton rechargeButton = box.AddButton<UIMessageBoxButton>();
                    rechargeButton.ResourcePath = "WWW/UIMessageBoxButton";
                    rechargeButton.Text = "充值";
                    rechargeButton.OnClick += () => {
                        Lobby.OnRechargeClick();
                        Destroy(box.gameObject);
                    };
                    box.Show();
                }
				
			} else if (UpdateResult != null && !UpdateResult.IsError && (UpdateResult.jsonValue.ToString() != string.Empty) && (UpdateResult.jsonValue.ToString() != "{}")) {
                // Only a non-error, non-empty reply confirms the purchase.
                UIMessageBox successBox = UIAlert.AddUIMessageBox("WWW/UIMessageBox");
                UIMessageBoxTextContent successContent = successBox.AddContent<UIMessageBoxTextContent>();
                successContent.ResourcePath = "WWW/UIMessageBoxTextContent";
                successContent.Text = "购买成功";
                // All local updates wait until the success box is closed.
                successBox.OnCloseClick += () => {
                    // The purchase list is cached only now, after the server has accepted it.
                    PlayerPrefs.SetString("YW.PurchaseList", PurchaseListID);
                    // The in-memory copy of the GetParentDisplayListAll response, keyed by host
                    // plus path, is patched so later reads reflect the purchase without
                    // refetching.
                    string cachedJson = WwwLoaderMemoryCache<string>.Get(ServerDefine.GameServerHost + "lobby/GetParentDisplayListAll");
                    Dictionary<string, object> displayList = Json.Deserialize(cachedJson) as Dictionary<string, object>;
                    // A list no longer cached (a VIP recharge drops it) is fetched anew by the next lobby.
                    if (displayList != null) {
                        // The reply list replaces the owned songs or stories; a game purchase changes
                        // neither.
                        switch (ItemType) {
                        case "song":
                            displayList["SongList"] = UpdateResult.jsonValue.GetList();
                            break;
                        case "story":
                            displayList["StoryList"] = UpdateResult.jsonValue.GetList();
                            break;
                        }
                        List<object> purchaseList = (List<object>)displayList["PurchaseList"];
                        foreach (object purchase in purchaseList) {
                            Dictionary<string, object> purchaseItem = (Dictionary<string, object>)purchase;
                            if (purchaseItem["ProductID"].ToString() == ProductID) {
                                // Breaking right after Remove is required, because continuing a
                                // foreach over a modified list throws.
                                purchaseList.Remove(purchase);
                                break;
                            }
                        }
                        string newDisplayJson = Json.Serialize(displayList);
                        WwwLoaderMemoryCache<string>.Set(ServerDefine.GameServerHost + "lobby/GetParentDisplayListAll", newDisplayJson);
                    }
                    Lobby.SetItemForStore(UpdateResult.jsonValue.GetList(), ItemType);
                    Lobby.Money.Reload();
                    // Destroyed immediately so that the following Reposition no longer lays it
                    // out.
                    DestroyImmediate(selectedItem);
                    list.Reposition();
                    StoreItemList.Remove(selectedItem);
                    // Old headers and spacers are removed before SetTag rebuilds them; otherwise
                    // they would be doubled.
                    ListTagClear();
                    SetTag(StoreItemList);
                    _ItemCount--;
                    ShowNoProduct(_ItemCount);
                };
                successBox.Show();
			}
		});
	}

	//If here shows nothing under list, here shows the "No product" sprite
	private void ShowNoProduct(int ItemCount)
	{
		NoProductSprite.enabled = (ItemCount == 0);
	}

	public void Recharge(ResultPacket resultOK)
	{
		// Only a result with m_id 1 opens recharge; anything else is just logged.
		if (resultOK.m_id == CUIMessageBox.IDOK) {
            Debug.Log("OKOK");
            Lobby.OnRechargeClick();
        } else {
            Debug.Log("DAMEDAME");
		}
	}
	
	/// <summary>
	/// Inserts a header and a spacer before each group and pads groups with spacers, counting slots
	/// in blocks of 8. With one type and three items, Counter goes to 1 with no pad since 1%8 is 1,
	/// then to 2, padded to 8 with six spacers, then to 9. The last block then gets seven more
	/// spacers, ending at 16.
	/// </summary>
	private void SetTag(List<GameObject> StoreItemList)
	{
		int Counter = 0;
		string strFirstName = string.Empty;
		
		foreach (GameObject it in StoreItemList) {
			if (Counter == 0) {
				GameObject iPrefab = null;
				
				// The first character of each item name must be a digit, or Convert.ToInt32
				// throws. A 1 picks the song header, a 2 the story header, and a 0 follows
				// OnTopProductType.
				if (System.Convert.ToInt32(it.name.Substring(0, 1)) == 1) {
					iPrefab = Resources.Load("AssetBundle/UIContentItem/SongTag") as GameObject;
				} else if (System.Convert.ToInt32(it.name.Substring(0, 1)) == 2) {
					iPrefab = Resources.Load("AssetBundle/UIContentItem/StoryTag") as GameObject;
				} else if (System.Convert.ToInt32(it.name.Substring(0, 1)) == 0) {
					if (OnTopProductType == 1) {
						iPrefab = Resources.Load("AssetBundle/UIContentItem/SongTag") as GameObject;
					} else if (OnTopProductType == 2) {
						iPrefab = Resources.Load("AssetBundle/UIContentItem/StoryTag") as GameObject;
					}
				}

				if (iPrefab) {	
					GameObject StoreTag = Instantiate(iPrefab) as GameObject;
					// Headers end in _y and spacers in _z, which is how ListTagClear finds them;
					// the name repeats the type digit and the item name.
					StoreTag.name = it.name.Substring(0, 1) + "-" + it.name + "_y";
					StoreTag.transform.parent = list.gameObject.transform;
					StoreTag.transform.localScale = Vector3.one;
					StoreTag.transform.localPosition = Vector3.zero;
				}
				
				GameObject EmptyWhiteSpace = new GameObject();
				EmptyWhiteSpace.name = it.name.Substring(0, 1) + "-" + it.name + "_z";
				EmptyWhiteSpace.transform.parent = list.gameObject.transform;
				
			} else if (strFirstName.Substring(0, 1) != it.name.Substring(0, 1)) {
				while (Counter % 8 != 0) {
					Counter++;
					GameObject EmptyWhiteSpace = new GameObject();
					EmptyWhiteSpace.name = strFirstName + "_z";
					EmptyWhiteSpace.transform.parent = list.gameObject.transform;
				}
				// The header at a type change is always loaded from StoryTag.
				GameObject iPrefab = Resources.Load("AssetBundle/UIContentItem/StoryTag") as GameObject;
				if (iPrefab) {
					GameObject StoreTag = Instantiate(iPrefab) as GameObject;
					StoreTag.name = it.name.Substring(0, 1) + "-" + it.name + "_y";
					StoreTag.transform.parent = list.gameObject.transform;
					StoreTag.transform.localScale = Vector3.one;
					StoreTag.transform.localPosition = Vector3.zero;
				}
				
				{
				GameObject EmptyWhiteSpace = new GameObject();
				EmptyWhiteSpace.name = it.name.Substring(0, 1) + "-" + it.name + "_z";
				EmptyWhiteSpace.transform.parent = list.gameObject.transform;
				}
			}
			
			Counter++;
			
			// After each item, spacers are added until Counter reaches a multiple of 8, unless
			// Counter%8 is 1, which leaves room for a second item.
			while (Counter % 8 != 0) {
				if (Counter % 8 != 1) {
					Counter++;
					GameObject EmptyWhiteSpace = new GameObject();
					EmptyWhiteSpace.name = it.name + "_z";
					EmptyWhiteSpace.transform.parent = list.gameObject.transform;
					continue;
				} else {
					break;
				}
			}

			strFirstName = it.name;
		}
		
		// A lone item at the end is followed by seven spacers to complete its block.
		if (Counter % 8 == 1) {
			for(int Cnt = 0 ;Cnt < 7; Cnt++){
				GameObject EmptyWhiteSpace = new GameObject();
				EmptyWhiteSpace.name = strFirstName + "_z";
				EmptyWhiteSpace.transform.parent = list.gameObject.transform;
			}
		}
		list.Reposition();
	}
	//Set Product Tag End
	
	//Clear Tag
	private void ListTagClear()
	{
		// Matches are collected first because DestroyImmediate removes a child at once and would
		// shift the indices being walked.
		List<GameObject> EmptyWSpaceList = new List<GameObject>();
		
		for(int i = 0; i < list.transform.childCount; i++){
			GameObject toggle = list.transform.GetChild(i).gameObject;
			
			// Every child whose name ends in y or z is removed, so product names must not end in
			// either letter.
			string strType = toggle.name.Substring(toggle.name.Length - 1);
			if((strType == "y") || (strType == "z")) {
				EmptyWSpaceList.Add(toggle);
			}
		}
		
		foreach(GameObject it in EmptyWSpaceList) {
			DestroyImmediate(it);
		}
		
		list.Reposition();
	}
	
	public void ChangeProductOrder(int iProductType)
	{
		// Swaps type markers in every child name. With OnTopProductType 1 and iProductType 2, 0-
		// becomes 1- and then 2- becomes 0-. Freeing 0- first keeps the new 0- names from being
		// turned back, and an equal type changes nothing.
		if (OnTopProductType != iProductType) {
			string strOriginalType = OnTopProductType.ToString();
			string strNewType = iProductType.ToString();
			
			for(int i = 0; i < list.transform.childCount; i++){
				list.transform.GetChild(i).name = list.transform.GetChild(i).name.Replace("0-", OnTopProductType + "-");
				list.transform.GetChild(i).name = list.transform.GetChild(i).name.Replace(strNewType + "-", "0-");
			}
			OnTopProductType = iProductType;
			list.Reposition();
		}
	}
}
