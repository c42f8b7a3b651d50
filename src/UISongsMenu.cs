/*
 * Builds the lobby's owned-songs grid from the member's song list that the server returns. The
 * first refresh adds two fixed buttons, play all and add, and each refresh then adds one item per
 * song followed by padding items. An existing item with the same ID is reused and renamed to its
 * new position, so only missing items are created. YW.SongList in PlayerPrefs collects the IDs
 * created since the scene loaded. Items whose IDs the store put in NewBuySongList are gathered
 * into NewBuySongItemList, and tapping an item records the play through Lobby.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using WebService;

public class UISongsMenu : UILobbyMenu
{
	/// <summary>
	/// True until the first RefreshItem, which then adds the play-all and add buttons exactly once;
	/// only Awake sets it again.
	/// </summary>
	private bool firstTime = false;
	private bool isEnterScene =false;
	
	/// <summary>
	/// Kept from the last two-argument RefreshItem so that the one-argument overload, which
	/// fnCallBack uses, marks deleted items the same way.
	/// </summary>
	private List<object> _DeletedSongAndStoryList;
	private GameObject _ClickedItem;
	
	private void Awake()
	{
		// PrefabName is set before base.Awake runs and maxPerLine after it; the grid holds four
		// per row when a banner is shown and five otherwise.
		PrefabName = "SongItemPrefab";
		base.Awake();
		list.maxPerLine = ShowBanner ? 4:5;
		
		// Request body asking for this member's SongListID column; the reply reaches fnCallBack.
		PostJson = Json.Serialize(new Dictionary<string, string>{
			{"ColumnName", "SongListID"},
			{"MemberID", Lobby.GetUID},
		});
		
		// Clearing the cached ID list means every song created in this scene is added to it from
		// scratch.
		PlayerPrefs.SetString("YW.SongList", string.Empty);
		firstTime = true;
		isEnterScene = true;
	}
	
	public void SetItemForDemo(Dictionary<string, string> ItemList)
	{
	}
	
	public override void fnCallBack(CWebServiceResult result)
	{
		// An error, an empty body or an empty object leaves the grid untouched.
		if (result != null && !result.IsError && (result.jsonValue.ToString() != string.Empty) && (result.jsonValue.ToString() != "{}")) {
			List<object> json_value_list = result.jsonValue.GetList();
			RefreshItem(json_value_list);
		}
	}
	
	public void RefreshItem(List<object> json_value_list)
	{
		this.RefreshItem(json_value_list, _DeletedSongAndStoryList);
	}
	
	public void RefreshItem(List<object> json_value_list, List<object> DeletedSongAndStoryList)
	{
		_DeletedSongAndStoryList = DeletedSongAndStoryList;
		
		if (list == null) {
			return;
		}
		
		if (firstTime) {
			SetFunctionBtn();
			firstTime = false;
		}
		
		// Slots 0 and 1 belong to the two function buttons, so song positions start at 2.
		int Counter = 2;
		
		if ((json_value_list == null) || (json_value_list.Count == 0)) {
			
			// With no songs, only padding items are added and the play-all button is dimmed to
			// half alpha.
			AutoAddTempItem(ref Counter, 2, ItemPrefab, list);
			ItemCallBackComplete();
			
			SetPlayBtnAlpha(0.5f);
			list.Reposition();
			return;
		}
		
		SetPlayBtnAlpha(1f);
		
		CJsonValue jsonSong = new CJsonValue(PlayerPrefs.GetString("YW.SongList"));
		List<object> lisSong = jsonSong.GetList();
		NewBuySongItemList.Clear();
		
		foreach (Dictionary<string, object> json_value in json_value_list) {
			
			if (ItemPrefab) {
				
				string ItemID = json_value["ItemID"].ToString();
				string FilePath = json_value["URL"].ToString();
				MovieManager.SetSingleSong(ItemID, FilePath);
				
				// Stays true only when no existing grid item carries this ID, in which case a new
				// item must be created.
				bool Uploaded = true;
				
				foreach(UIFileName UIItem in list.GetComponentsInChildren<UIFileName>()){
					if(UIItem.ItemId() == ItemID){
						
						Uploaded = false;
						// Naming by 999 minus the position gives descending prefixes: the first
						// song becomes 997_ID, the next 996_ID, so the name encodes the order.
						UIItem.name = string.Format("{0}_{1}", 999 - Counter, ItemID);
						
						Counter++;
						if(NewBuySongList.Contains(ItemID)){
							NewBuySongItemList.Add(UIItem.gameObject);
						}
						break;
					}
				}
				
				if(Uploaded){
					GameObject content = Instantiate(ItemPrefab) as GameObject;
					
					if (content) {
						Game.CreateLobbyItem.CreateMovieItem(json_value, list.gameObject, content, this.gameObject, Counter, DeletedSongAndStoryList != null && DeletedSongAndStoryList.Contains(ItemID));
						
						UIMediaLoader ml = content.AddComponent<UIMediaLoader>();
						ml.PartialUrl = FilePath;
						ml.ItemId = ItemID;
		                
						
						// A song whose file already exists locally gets an opaque thumbnail; one
						// not yet downloaded is shown at half alpha.
						if (MediaUtility.IsFileExist(FilePath)){
		                    StartCoroutine(LoadItemImage(json_value["Image"].ToString(), content, 1.0f));
						} else {
		                    StartCoroutine(LoadItemImage(json_value["Image"].ToString(), content, 0.5f));
		                }
						
						Counter++;
						// Only newly created items are appended to the cached ID list, because
						// reused items were added by an earlier refresh.
						lisSong.Add(ItemID);
						if( NewBuySongList.Contains( ItemID ) ){
							NewBuySongItemList.Add(content);
						}
					}
				}
			}
		}
		
		string NewJsonSongList = Json.Serialize(lisSong);
		PlayerPrefs.SetString("YW.SongList", NewJsonSongList);
		
		// Counter now equals 2 plus the song count, and padding may raise it before the background
		// is sized.
		AutoAddTempItem(ref Counter, 2, ItemPrefab, list);
		
		CaculateBackgroundScale(Counter);
		list.Reposition();
		ItemCallBackComplete();
	}
	
	public override void OnClick(GameObject button)
	{
		_isPress = false;
		_ClickedItem = button;
		PlaySong(_ClickedItem);
	}

	private void PlaySong(GameObject button)
	{
        Lobby.ActRecord(_ClickedItem, "song");
		list.Reposition();
	}
	
	private void PlayAll()
	{
		MovieManager.PlayAll("song");
	}
	
	private void deleteMoviesAll()
	{
		CJsonValue jsonMovie = new CJsonValue(PlayerPrefs.GetString("SongList"));
		List<object> lisMovie = jsonMovie.GetList();
		
		// Starting at child 2 skips the first two children, the function buttons added on the
		// first refresh; each remaining item's filename label names the file to delete.
		for(int i = 2; i < list.transform.childCount; i++){
			GameObject toggle = list.transform.GetChild(i).gameObject;
			UILabel comp = (toggle.transform.FindChild("filename")).gameObject.GetComponent<UILabel>();
			
			string text = comp.text;
			MediaUtility.DeleteFile(text);
		}
	}

	//Caculate scale of background
	private void CaculateBackgroundScale(int ItemCount)
	{
		// Grows the background only beyond two full rows, with extra rows equal to total rows
		// minus 2. With five per row and 13 slots, 13%5=3 gives -1 plus 13/5=2, so 1 extra row and
		// a height of 430+170=600; 15 slots gives -2+3=1 as well.
		if (ItemCount > list.maxPerLine*2) {
			int extraItemCount = ((ItemCount%list.maxPerLine) > 0) ? -1 : -2;
			extraItemCount += (ItemCount/(int)list.maxPerLine);

			Transform bg = this.gameObject.transform.FindChild("Background");
			bg.localScale = new Vector3(bg.localScale.x ,430 + (170 * extraItemCount));
		}
	}
	
	private void SetFunctionBtn()
	{
		GameObject iPrefab = Resources.Load("AssetBundle/UIContentItem/SongPlayAllBtnPrefab") as GameObject;
		if (iPrefab) {
			GameObject content = Instantiate(iPrefab) as GameObject;
			
			if (content) {
				// The 0_ and 1_ prefixes keep these buttons apart from song items, which are named
				// 997_ and lower.
				content.name = "0_PlayAll";
				content.transform.parent = list.transform;
				content.transform.localScale = Vector3.one;
				content.transform.localPosition = Vector3.zero;
				
				UIButtonMessage OnClickButton = content.GetComponent<UIButtonMessage>();
				OnClickButton.target = gameObject;
				OnClickButton.functionName = "PlayAll";
			}
		}
		
		iPrefab = Resources.Load("AssetBundle/UIContentItem/SongAddBtnPrefab") as GameObject;
		if (iPrefab) {
			GameObject content = Instantiate(iPrefab) as GameObject;
			
			if (content) {
				content.name = "1_Add";
				content.transform.parent = list.transform;
				content.transform.localScale = Vector3.one;
				content.transform.localPosition = Vector3.zero;
				
				UIButtonMessage OnClickButton = content.GetComponent<UIButtonMessage>();
				// The add button messages the lobby rather than this menu, so the lobby handles
				// adding songs.
				OnClickButton.target = Lobby.gameObject;
				OnClickButton.functionName = "OnSongAddButtonClicked";
			}
		}
	}
}
