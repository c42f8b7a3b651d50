/*
 * Fills a lobby grid with the member's stories. Awake sets the item prefab, the column count and
 * the request body. When a web-service result arrives, fnCallBack passes its list to RefreshItem.
 * RefreshItem reuses an existing child when the item id matches and creates new children
 * otherwise, registering each story URL with MovieManager. It records newly created ids in the
 * "YW.StoryList" PlayerPrefs entry, which Awake resets. The first refresh also adds Play All and
 * Add buttons ahead of the stories, and clicking an item records the action through Lobby.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class UIStoriesMenu : UILobbyMenu
{
	/// <summary>
	/// Set in Awake and cleared after the first RefreshItem, so SetFunctionBtn adds the two buttons
	/// once per menu instance.
	/// </summary>
	bool firstTime = false;
	bool isEnterScene = false;
	/// <summary>
	/// Remembered so that the one-argument RefreshItem overload reuses the deleted list from the
	/// previous call.
	/// </summary>
	List<object> _DeletedSongAndStoryList;
	GameObject _ClickedItem;

	void Awake() {
		PrefabName = "StoryItemPrefab";
		base.Awake();
		// Three columns when a banner is shown, otherwise four; CaculateBackgroundScale also uses
		// this value.
		list.maxPerLine = ShowBanner? 3:4;
		PostJson = Json.Serialize(new Dictionary<string, string>() {
			{"ColumnName", "StoryListID"},
			{"MemberID", Lobby.GetUID}
		});

		// Reset so the id list that RefreshItem saves starts over each time this menu wakes.
		PlayerPrefs.SetString("YW.StoryList", string.Empty);
		firstTime = true;
		isEnterScene = true;
	}
	
	public override void fnCallBack(WebService.CWebServiceResult result)
	{
        if (result != null && !result.IsError)
        {
			// A result that is empty or an empty JSON object leaves the grid untouched.
			if (result.jsonValue.ToString()!=string.Empty && result.jsonValue.ToString()!="{}")
            {
                List<object> json_value_list = result.jsonValue.GetList();
				RefreshItem(json_value_list);
                
            }
        }
    }
	
	public void RefreshItem(List<object> json_value_list) {
		RefreshItem(json_value_list, _DeletedSongAndStoryList);
	}
	
	/// <summary>
	/// Stores the deleted list first, so later one-argument calls see it even if this call returns
	/// early.
	/// </summary>
	public void RefreshItem(List<object> json_value_list, List<object> DeletedSongAndStoryList) {
		_DeletedSongAndStoryList = DeletedSongAndStoryList;
		if(list == null) {
			return;
		}

		if (firstTime) {
			SetFunctionBtn();
			firstTime = false;
		}

		// Counts grid slots, starting after the two function buttons named "0_" and "1_".
		int index = 2;
		if (json_value_list == null || json_value_list.Count == 0) {
			// With no stories, the grid is padded with placeholders and the play button is dimmed
			// to half alpha. The call returns before PlayerPrefs or the background are touched.
			AutoAddTempItem(ref index, 2, ItemPrefab, list);
			ItemCallBackComplete();
			SetPlayBtnAlpha(0.5f);
			list.Reposition();
			return;
		} else {
			SetPlayBtnAlpha(1.0f);
		}
		
		CJsonValue myStoryJson = new CJsonValue(PlayerPrefs.GetString("YW.StoryList"));
		List<object> myStoryList = myStoryJson.GetList();
		
		// Rebuilt on every refresh from both reused and new children whose id is in
		// NewBuyStoryList.
		NewBuyStoryItemList.Clear();
		foreach (Dictionary<string, object> dic in json_value_list)
		{
			if(ItemPrefab) {
				string itemId = dic["ItemID"].ToString();
				string url = dic["URL"].ToString(); 
			
				// set story [url] in MovieManager
				MovieManager.SetSingleStory(itemId, url);
			
				bool bRefresh = true;
				// refresh child
				foreach(UIFileName child in list.GetComponentsInChildren<UIFileName>()) {
					if(child.ItemId() == itemId) {
						bRefresh = false ;
						child.name = string.Format("{0}_{1}", 999 - index, itemId);
						index ++;
						if(NewBuyStoryList.Contains(itemId)) {
							NewBuyStoryItemList.Add(child.gameObject);
						}
						break;
					}
				}
				if(bRefresh) // create child
				{
					GameObject child = Instantiate(ItemPrefab) as GameObject;
					if(child) {
						// The last argument tells the item whether its id is in the deleted list;
						// a null list counts as not deleted.
						Game.CreateLobbyItem.CreateMovieItem(dic, list.gameObject, child, gameObject, index, DeletedSongAndStoryList != null && DeletedSongAndStoryList.Contains(itemId));
						// setup file load
						UIMediaLoader medialoader = child.AddComponent<UIMediaLoader>();
      					medialoader.PartialUrl = url;
						medialoader.ItemId = itemId;
						
						// if story has download
						if(MediaUtility.IsFileExist(url)) {
							StartCoroutine(LoadItemImage(dic["Image"].ToString(), child, 1.0f));
						}
						else {
							StartCoroutine(LoadItemImage(dic["Image"].ToString(), child, 0.5f));
						}

						index ++;
						// Only newly created items are appended to the saved list, because reused
						// children were added when they were created.
						myStoryList.Add(itemId);
						
						if(NewBuyStoryList.Contains(itemId)) {
							NewBuyStoryItemList.Add(child);
						}
					}
				}
			}
		}
			// update to PlayerPrefs
		string myStoryJsonStr = Json.Serialize(myStoryList);
		PlayerPrefs.SetString("YW.StoryList", myStoryJsonStr);
		

		
		// At this point index is the number of used slots; the grid is padded and the background
		// is sized from the final count.
		AutoAddTempItem(ref index, 2, ItemPrefab, list);
		CaculateBackgroundScale(index);
		list.Reposition();
		ItemCallBackComplete();
	}
	
	public override void OnClick(GameObject button)
	{
		_isPress = false;
		_ClickedItem = button;
		ReadStory(_ClickedItem);
	}
	
	/// <summary>
	/// Records the click using _ClickedItem, which OnClick sets just before this call.
	/// </summary>
	void ReadStory(GameObject button) {
		Lobby.ActRecord(_ClickedItem, "story");
		list.Reposition();
	}

	void PlayAll() {
		MovieManager.PlayAll("story");
	}
	
	/// <summary>
	/// Only grids taller than two lines are resized. The scale is 285 plus 203 for each row past
	/// the first. With 4 columns and 10 items: 10%4 is 2, so temp = 0 + 2 and the height is 691.
	/// With 12 items: -1 + 3 is also 2. With 8 items nothing changes.
	/// </summary>
	void CaculateBackgroundScale(int ItemCount) {
		// scale background for 3 lines
		if(ItemCount > list.maxPerLine*2) {
			int temp = ItemCount%list.maxPerLine > 0? 0:-1;
			temp += ItemCount/list.maxPerLine;
			Transform background = gameObject.transform.FindChild("Background");
			background.localScale = new Vector3(background.localScale.x,285 + 203*temp);
		}
	}

	/// <summary>
	/// Play All sends its click to this menu's PlayAll, and Add sends its click to Lobby's
	/// OnStoryAddButtonClicked. Each button is added only if its prefab loads.
	/// </summary>
	void SetFunctionBtn() {
		var func01 = Resources.Load("AssetBundle/UIContentItem/StoryPlayAllBtnPrefab") as GameObject;
		if(func01) {
			var obj = Instantiate(func01) as GameObject;
			if(obj) {
				obj.name = "0_PlayAll";
				obj.transform.parent = list.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
				UIButtonMessage msg = obj.GetComponent<UIButtonMessage>();
				msg.target = gameObject;
				msg.functionName = "PlayAll";
			}
		}

		var func02 = Resources.Load("AssetBundle/UIContentItem/StoryAddBtnPrefab") as GameObject;
		if(func02) {
			var obj = Instantiate(func02) as GameObject;
			if(obj) {
				obj.name = "1_Add";
				obj.transform.parent = list.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
				UIButtonMessage msg = obj.GetComponent<UIButtonMessage>();
				msg.target = Lobby.gameObject;
				msg.functionName = "OnStoryAddButtonClicked";
			}
		}

	}
}
