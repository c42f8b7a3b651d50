/*
 * Builds the classroom lobby grid of game and pre-test items. Awake prepares the request body and
 * empties the locally stored item-ID list. fnCallBack hands the server's item list to RefreshItem,
 * which appends four fixed game entries, creates items not yet recorded, renumbers ones already
 * present, and then lays everything out. RefreshPreTestItem and AddPreTestButton record
 * _PreTestCount, so RefreshItem numbers its items after the pre-test entries. RepositionClassoom
 * sorts game items by a three-digit name prefix into rows of four and places the pre-test tag and
 * pre-test items below them. The _PlayGame flag lets only the first click start a game or quiz;
 * once it is set, later clicks return immediately.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using System.Linq;

public class UIClassroomMenu : UILobbyMenu {
    private int _PreTestCount = 0;
	bool _PlayGame = false;
	private GameObject PreTestPrefab;
	public Transform PTag;
	public GameObject Pword;
	
    void Awake() {
		PrefabName = "ClassroomItemPrefab";
        base.Awake();
		// With a banner shown, a row holds four items instead of five; CaculateBackgroundScale
		// depends on this value.
		list.maxPerLine = ShowBanner ? 4 : 5;
		
		// Json
		var info = new Dictionary<string, string>();
		info ["ColumnName"] = "QuizGameListID";
		info["MemberID"] = Lobby.GetUID;
		PostJson = MiniJSON.Json.Serialize (info);
		
		// 自Local重建ClassroomLIst, 增加可玩遊戲的等待時間
		PlayerPrefs.SetString("ELSANO.ClassroomList",string.Empty);
		PreTestPrefab = (GameObject)Resources.Load("AssetBundle/UIContentItem/PreTestItemPrefab");
    }

	//加入固定版道具
    public void AddFixedItem(ref List<object> json_value_list)
    {
		// Appends four game entries with empty URL and GameID to whatever list is passed. This
		// mutates the caller's list, including a list that came from the server.
		var info = new Dictionary<string, object>();
		info["ItemID"]="Game_WaterBall";
		info["ItemName"]="Game_WaterBall";
		info["Image"]="/app/pic/Game_XQG20005.png";
		info["URL"]=string.Empty;
		info["GameID"]=string.Empty;
		json_value_list.Add(info);
		
		var info2 = new Dictionary<string, object>();
		info2["ItemID"]="Game_Rescue";
		info2["ItemName"]="Game_Rescue";
		info2["Image"]="/app/pic/Game_XQG20004.png";
		info2["URL"]=string.Empty;
		info2["GameID"]=string.Empty;
		json_value_list.Add(info2);
		var info1 = new Dictionary<string, object>();
		info1["ItemID"]="Game_FakeMonkey";
		info1["ItemName"]="Game_FakeMonkey";
		info1["Image"]="/app/pic/Game_XQG20002.png";
		info1["URL"]=string.Empty;
		info1["GameID"]=string.Empty;
		json_value_list.Add(info1);
		
		var info3 = new Dictionary<string, object>();
		info3["ItemID"]="Game_Valley";
		info3["ItemName"]="Game_Valley";
		info3["Image"]="/app/pic/Game_XQG20003.png";
		info3["URL"]=string.Empty;
		info3["GameID"]=string.Empty;
		json_value_list.Add(info3);
    }
	
    public override void fnCallBack(WebService.CWebServiceResult result) {
        if (result != null && !result.IsError)
        {
			// An empty or "{}" body produces no refresh at all, so the fixed games are not added
			// in that case.
			if( result.jsonValue.ToString () != string.Empty && result.jsonValue.ToString () != "{}"){
				List<object> list = result.jsonValue.GetList(); 
				RefreshItem(list);	
			}
		}
    }	
	
	/// <summary>
	/// Refreshes the class room item.
	/// </summary>
	/// <param name='json_value_list'>Item list.</param>
    public void RefreshItem(List<object> json_value_list)
    {
		if (list == null) {
			return;
		}
		// Numbering starts after the pre-test items. For example, with two pre-tests recorded, the
		// first game item gets index 2.
		int count = 0;

		bool flag = true;			
		if (flag) {					//[固定的道具，非從Server來的]
			//Remember PreTest Count
			count = _PreTestCount;
			
			// A null list is replaced so that AddFixedItem has a list to append to.
			if (json_value_list == null) {
				json_value_list = new List<object>();
			}
			AddFixedItem(ref json_value_list);
        }

        if (json_value_list == null || json_value_list.Count == 0)
			{
            //給一個點選再點選能繼續玩的道具
			AutoAddTempItem(ref count, 2, ItemPrefab, list);
            ItemCallBackComplete();
			RepositionClassoom();
            return;
        }
        
		// IDs already in this stored list are not instantiated again; instead, the matching
		// existing child is renamed to reorder it.
		CJsonValue jsonVal = new CJsonValue(PlayerPrefs.GetString("ELSANO.ClassroomList"));
		List<object> localJsonList = jsonVal.GetList ();

        foreach (Dictionary<string, object> elem in json_value_list)
        {
            if (ItemPrefab)
            {
                string itemId = elem["ItemID"].ToString();

                if (!localJsonList.Contains (itemId))
				{
					GameObject item;
					
                    item = Instantiate(ItemPrefab) as GameObject;
                    if (item)
					{ 
						Game.CreateLobbyItem.CreateNormalItem(elem, list.gameObject, item, gameObject, count);
						
                        StartCoroutine(LoadItemImage(elem["Image"].ToString(), item,1.0f));
                        count++;
						
						//Local端道具ID
						localJsonList.Add(itemId);
						ClassroomItemList.Add(item);
                    }
                }
				else
				{
					//從local端來的道具，改變reposition順序
					for( int i=0 ; i<list.transform.childCount;i++)
					{
						GameObject childItem = list.transform.GetChild(i).gameObject;
						
						// Takes the text after the first underscore, so "997_Game_Valley" compares
						// as "Game_Valley".
						string itemIDCompare = childItem.name.Substring(childItem.name.IndexOf("_") + 1);
						if(itemIDCompare == itemId)
						{
							// With count 3, the name becomes "996_Game_Valley". RepositionClassoom
							// sorts ascending on this prefix, so items renamed later get smaller
							// numbers and move ahead.
							childItem.name = (999-count).ToString()+"_"+itemId; 
							count++;
							break;
						}
					}
				}
            }
			// The stored list is rewritten after every element, not once at the end.
			string newLocalValue = MiniJSON.Json.Serialize(localJsonList);
			PlayerPrefs.SetString("ELSANO.ClassroomList",newLocalValue);
        }
        
        //給一個點選再點選能繼續玩的道具
		AutoAddTempItem(ref count, 2, ItemPrefab, list);

        // Receives the final count, which includes pre-test offsets and any temp items added
        // above.
        CaculateBackgroundScale(count);
        
        RepositionClassoom();

        ItemCallBackComplete();
        Lobby.ScrollBarControler.ScrollBar.barSize = 0;
	}
	
	public void RefreshPreTestItem(List<object> json_value_list) {
		//預覽測驗道具
		if (list == null)
			return ;
		
		int count = 0;
		
		if (json_value_list == null || json_value_list.Count == 0)
			return ;
		
		// Each element is a plain string that serves both as the item data and as the image URL.
		CJsonValue jsonVal = new CJsonValue(PlayerPrefs.GetString("ELSANO.ClassroomList"));
		List<object> localJsonList = jsonVal.GetList ();
		
		foreach (string elem in json_value_list)
		{
			if (PreTestPrefab)
			{
				var item = Instantiate(PreTestPrefab) as GameObject;
				if (item)
				{
					Game.CreateLobbyItem.CreatePreTestItem(elem, list.gameObject, item, gameObject, count);
					
					Debug.Log("--------------------------------------" + elem);
					StartCoroutine(LoadItemImage(elem, item,1.0f));
					count++;
				}
				
				if (!localJsonList.Contains (elem)) {
					//Local端道具ID
					localJsonList.Add(elem);
				}
			}
			string newLocalValue = MiniJSON.Json.Serialize(localJsonList);
			PlayerPrefs.SetString("ELSANO.ClassroomList",newLocalValue);
		}
		// Counting starts from zero here, so the recorded value is only the number of pre-test
		// items created in this call.
		_PreTestCount = count;
	}
	
	public override void OnClick(GameObject button)
	{
		if (_PlayGame)
			return;
		else
			_PlayGame = true;
		
        // The same _PlayGame guard as ClickPretest, so a game click and a pre-test click cannot
        // both proceed.
        button.GetComponent<UINewTag>().OnNewItemClick();
		PlayFreeGame(button);
	}
	
	public void ClickPretest(GameObject button) {


        if (_PlayGame)
            return;
        else
            _PlayGame = true;

        button.GetComponent<UINewTag>().OnNewItemClick();
		// The exam ID is read from the button's "GameID" label and must be stored before getquiz
		// runs.
		QuizSaveData.ExamID = button.transform.FindChild("GameID").gameObject.GetComponent<UILabel>().text;
		GetComponent<QuizManager>().getquiz();
	}
	
	void CaculateBackgroundScale(int ItemCount)
	{
		int ajustIndex = 0;
		// Background height changes only beyond two full rows. With maxPerLine 5 and 12 items:
		// 12%5 is 2, giving -1, and 12/5 adds 2, so ajustIndex is 1 and the height is 430+170 =
		// 600. With 15 items: 15%5 is 0, giving -2, and 15/5 adds 3, so the height is again 600.
		if(ItemCount > list.maxPerLine *2 )
		{ 
			//傳進來的item數
			ajustIndex = ItemCount % list.maxPerLine > 0 ? -1 : -2;
			ajustIndex += ItemCount/list.maxPerLine;

			Transform bg = gameObject.transform.FindChild("Background");
			bg.localScale = new Vector3(bg.localScale.x,430 + 170*ajustIndex, bg.localScale.z);
		}
		
	}
	
	//玩遊戲
	void PlayFreeGame(GameObject button)
	{
		// "998_Game_Rescue" gives "Game_Rescue" as the Teleportation destination.
		string gameName = button.name.Substring(button.name.IndexOf("_") + 1);
		Teleportation.Goto(gameName);
	}
	
	//AddPreTestButton
	public void AddPreTestButton() {
		if (list == null)
			return ;
		
		int count = 0;
		string dummyData = "PreTest1";
		GameObject itemPrefab = (GameObject)Resources.Load("AssetBundle/UIContentItem/PreTestButton");
		GameObject item = Instantiate(itemPrefab) as GameObject;
		
		if (item)
		{
			Game.CreateLobbyItem.CreatePreTestButton(dummyData, item, list.gameObject, gameObject);
			count++;
		}
		// Set to 1 when the button was instantiated, or 0 otherwise, so later game items are
		// numbered after it.
		_PreTestCount = count;
	}
	
	public void OnPreTestClick(GameObject button) {
		Debug.Log("PreTesttttttttttttttttttttttttttttttttttt");
		GetComponent<QuizManager>().getquiz();
	}
	
	private void RepositionClassoom() {

		UIClassroomsort[] childs= list.GetComponentsInChildren<UIClassroomsort>();
		List<Transform> Listgame = new List<Transform>();
		List<Transform> Listpretest = new List<Transform>();

		for (int i = 0; i < childs.Length; i++)
		{
			// A name containing "Game" is treated as a game even if it also contains
			// "pretestExam". int.Parse requires the first three characters to be digits.
			if(childs[i].name.IndexOf("Game") != -1)
			{
				UIClassroomsort ncs =childs[i];

				Listgame.Add(ncs.transform);
				ncs.Cnum = int.Parse(ncs.transform.name.Substring(0,3));
			}
			else if(childs[i].name.IndexOf("pretestExam") != -1)
			{
				Listpretest.Add(childs[i].transform);
			}
			else if(childs[i].name.IndexOf("TempItem") != -1)
			{
				// Temp items are hidden here, even though they were counted for the background
				// size.
				childs[i].gameObject.SetActive(false);
			}
		}
		
		Listgame = Listgame.OrderBy(x=>x.GetComponent<UIClassroomsort>().Cnum).ToList();
		for (int j = 0; j < Listgame.Count; j++) {
            // Layout is fixed at four per row with 170-unit spacing, independent of
            // list.maxPerLine.
            Listgame[j].localPosition = new Vector3(170 * (j % 4), -(170 *(j/4)), 0);
        }
		// With 6 games, (6-1)/4 is 1, so py is -170-165 = -335. With no games, integer division
		// gives 0 and py is -165.
		int py = - (170 * ((Listgame.Count-1) / 4)) - 165;


		PTag.gameObject.SetActive(true);
		PTag.localPosition = new Vector3(0, py, 0);
		if(Listpretest.Count == 0)
		{
			Pword.SetActive(true);
		}
		else
		{
			Pword.SetActive(false);
		}
        for (int j = 0; j < Listpretest.Count; j++) {
            // Pre-test rows start 70 units below the tag, at py-70.
            Listpretest[j].localPosition = new Vector3(170 * (j % 4), py - 70 - (170 *(j/4)), 0);
        }
	}
} 
/// <summary>
/// Carries the sort key that RepositionClassoom parses from a game item's name prefix.
/// </summary>
public class UIClassroomsort : MonoBehaviour {
	public int Cnum;

}
