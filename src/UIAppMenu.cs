/*
 * Builds the app section of the lobby menu from a server item list plus six built-in entries. The
 * callback hands the list to RefreshItem. RefreshItem creates a grid item for each item ID not yet
 * in the "AppList" preference and renames the existing child for IDs already there, saving the
 * growing ID record after each entry. Awake empties that record, so the first refresh after it
 * creates every item. The resulting item count drives the placeholder items, the background height
 * and the grid layout. Clicking an item opens a URL scheme for three of the IDs.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAppMenu : UILobbyMenu
{
	void Awake()
	{
		PrefabName = "AppItemPrefab";
		base.Awake();
		// Three items per row when a banner is shown, four otherwise.
		list.maxPerLine = ShowBanner ?  3 : 4;
		PostJson = MiniJSON.Json.Serialize(new Dictionary<string,string>
		                         {
			{"ColumnName","AppListID"},
			{"MemberID", Lobby.GetUID}
		});
		PlayerPrefs.SetString("AppList",string.Empty);
	}

	/// <summary>
	/// Appends six fixed entries after whatever the server returned. Each sets the ItemID,
	/// ItemName, Image, URL and GameID keys that RefreshItem reads later.
	/// </summary>
	public void AddFixedItem(ref List<object> json_value_list)
	{
		Dictionary<string,object> _list;

		_list = new Dictionary<string,object>();
		_list["ItemID"] = "App06";
		_list["ItemName"] = "托克厨房";
		_list["Image"] = "/app/pic/app_TocaKitchen.png";
		_list["URL"] = "";
		_list["GameID"] = "demo_500";	
		json_value_list.Add(_list);

		_list = new Dictionary<string,object>();
		_list["ItemID"] = "App05";
		_list["ItemName"] = "植物大战僵尸";
		_list["Image"] = "/app/pic/app_PlantsVsZombies.png";
		_list["URL"] = "";
		_list["GameID"] = "demo_400";	
		json_value_list.Add(_list);
				
		_list = new Dictionary<string,object>();
		_list["ItemID"] = "App04";
		_list["ItemName"] = "割绳子2";
		_list["Image"] = "/app/pic/app_CutTheRope.png";
		_list["URL"] = "";
		_list["GameID"] = "demo_300";	
		json_value_list.Add(_list);			
			
		_list = new Dictionary<string,object>();
		_list["ItemID"] = "App03";
		_list["ItemName"] = "宠物魔发屋";
		_list["Image"] = "/app/pic/app_Qpet.png";
		_list["URL"] = "";
		_list["GameID"] = "CA081F201208";	
		json_value_list.Add(_list);
			
		_list = new Dictionary<string,object>();
		_list["ItemID"] = "App02";
		_list["ItemName"] = "阿毛的玩具屋";
		_list["Image"] = "/app/pic/app_PlayHouse.png";
		_list["URL"] = "";
		_list["GameID"] = "LO052F201208";	
		json_value_list.Add(_list);
			
		_list = new Dictionary<string,object>();
		_list["ItemID"] = "App01";
		_list["ItemName"] = "阿毛的烘焙屋";
		_list["Image"] = "/app/pic/app_BakeryShop.png";
		_list["URL"] = "";
		_list["GameID"] = "MA062F201208";	
		json_value_list.Add(_list);	
		
	}
	override public void fnCallBack(WebService.CWebServiceResult result)
	{
		// Stops on a null or failed result and on an empty or "{}" JSON body, leaving the menu
		// unchanged and ItemCallBackComplete uncalled.
		if(result == null || result.IsError || result.jsonValue.ToString() == string.Empty || result.jsonValue.ToString() == "{}")
		{
			return;
		}
		List<object> json_value_list = result.jsonValue.GetList();
		RefreshItem(json_value_list);
	}
	public void RefreshItem(List<object> json_value_list)
	{
		// The fixed items are always appended, and a null list is first replaced by an empty one.
		bool ADDFixedItem = true;
		if (ADDFixedItem)
		{
			if (json_value_list == null)
			{
				json_value_list = new List<object>();
			}
			AddFixedItem(ref json_value_list);
		}
		int itemCount = 0;
		if(json_value_list == null || json_value_list.Count == 0)
		{
			AutoAddTempItem(ref itemCount, 2, ItemPrefab,list);
			ItemCallBackComplete();
			return;
		}
		// IDs already turned into items, parsed from the saved JSON array.
		CJsonValue jsonApp=new CJsonValue(PlayerPrefs.GetString("AppList"));
		List<object> restdJson = jsonApp.GetList();



		foreach (Dictionary<string,object> dictCallback in json_value_list)
		{		
			if(ItemPrefab)
			{		
				// Each entry must be a dictionary with ItemID, GameID and Image keys, or the
				// lookups throw.
				string appName=dictCallback["ItemID"].ToString();
				if(!restdJson.Contains(appName))
				{					
					GameObject item=GameObject.Instantiate(ItemPrefab) as GameObject;
					if(item)
					{
						Game.CreateLobbyItem.CreateNormalItem( dictCallback,list.gameObject,item,gameObject,itemCount);
						// GameIDs that begin with "demo" load their image with 0.5f as the last
						// argument, and all others with 1f.
						if(dictCallback["GameID"].ToString().StartsWith("demo"))
							StartCoroutine(LoadItemImage(dictCallback["Image"].ToString(),item,0.5f));
						else
							StartCoroutine(LoadItemImage(dictCallback["Image"].ToString(),item,1f));
					
						itemCount ++;
						//写入记录
						restdJson.Add(appName);	
						UINewTag CS=item.AddComponent <UINewTag>();
						CS.Type=LobbyMenuItemStorage.App;
						AppItemList.Add(item);
					}
				}
				else
				{
					for(int i=0;i<list.transform.childCount;i++)
					{
						GameObject child=list.transform.GetChild(i).gameObject;
						// Child names have the form prefix_ID, and the text after the first
						// underscore is compared with the ID. A match is renamed to 999 minus the
						// running count, for example "997_App05" when itemCount is 2, so earlier
						// entries get larger prefixes.
						string objName=child.name.Substring(child.name.IndexOf("_")+1);
						if(objName==appName)
						{
							child.name=(999-itemCount).ToString()+"_"+appName;
							itemCount++;
							break;
						}
					}
				}
			}
			// Saved inside the loop, so the record is rewritten after every entry.
			string appJsonToString=MiniJSON.Json.Serialize(restdJson);
			PlayerPrefs.SetString("AppList",appJsonToString);

		}		
		AutoAddTempItem(ref itemCount, 1, ItemPrefab,list);
		
		CaculateBackgroundScale(itemCount);
		list.Reposition();
		ItemCallBackComplete();	
	}
	
	public override void OnClick(GameObject button)
	{
		button.GetComponent <UINewTag>().OnNewItemClick();
		Lobby.ActRecord(button, "App");
		RunAPP(button);
	}

	private void CaculateBackgroundScale(int ItemCount)
	{
		if (ItemCount > list.maxPerLine)
		{
			// f ends up as the number of rows minus one. With 4 per line, 7 items give 0 + 1 = 1,
			// 8 give -1 + 2 = 1 and 9 give 0 + 2 = 2. The height is 355 plus 300 per extra row, so
			// 9 items give 955. At one row or less the scale is left unchanged.
			int f = ItemCount % list.maxPerLine > 0 ? 0 : -1;
			f += ItemCount / list.maxPerLine;			
			Transform ts = this.gameObject.transform.FindChild("Background");
			// z becomes 0, since only two components are passed.
			ts.localScale = new Vector3(ts.localScale.x, (float)(355 + 300 * f));
		}
	}

	private void RunAPP(GameObject button){
		string isbakery = "isbakery";
		string isplayhouse = "isplayhouse";
		string isqpet = "isqpet";
		List<string> UrlSchemes = new List<string> { isbakery,isplayhouse,isqpet } ;

		UILabel label = button.GetComponentInChildren<UILabel>();
		// Button names follow prefix_ID. Only App01, App02 and App03 open a URL, each its matching
		// scheme followed by "://"; any other ID does nothing.
		string ButItemName = button.name.Substring(button.name.IndexOf("_")+1);
		if (ButItemName == "App01") {
			Application.OpenURL(UrlSchemes[0] + "://");
		}
		if (ButItemName == "App02") {
			Application.OpenURL(UrlSchemes[1] + "://");
		}
		if (ButItemName == "App03") {
			Application.OpenURL(UrlSchemes[2] + "://");
		}
	}
}
