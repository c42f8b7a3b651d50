/*
 * Remembers which item ids the player has already clicked, per item type and per stored cid, so
 * the rest can be treated as new. Lists are read from PlayerPrefs as JSON on first use and held in
 * a static dictionary. Each click rewrites that type's list. Clear drops the cache so the next
 * call reloads.
 */
using UnityEngine;
using System.Collections.Generic;

public class LobbyMenuItemStorage {

	public static string Song = "YW.OldSongList";
	public static string Story = "YW.OldStoryList";
	public static string App = "YW.OldAppList";
	public static string Classroom = "YW.OldClassroomList";
	public static string Store =  "YW.OldStoreList";
	
	private static Dictionary<string, List<object>> oldItemList = new Dictionary<string, List<object>>();
	
	private static string[] oldItemListIndex = {Classroom , Song , Story , App , Store};
	private static bool isInistal = false; 
	
	private static void initial() {
		if(!isInistal) {
			Load();
			isInistal = true;
		}
	}
	
	public static void Clear() {
		isInistal = false;
		oldItemList.Clear();
	}
	
	private static string PlayerPrefsKey(string type) {
		// The key is the type followed by the cid preference; for example, YW.OldSongList with cid
		// 42 gives YW.OldSongList42.
		return string.Format("{0}{1}", type , PlayerPrefs.GetString("cid"));
	}
	
	private static void Load() {
		
		foreach(string key in oldItemListIndex)
		{
			string jsonStr = PlayerPrefs.GetString(PlayerPrefsKey(key));
			if(string.IsNullOrEmpty(jsonStr))
			{
				oldItemList[key] = new List<object>();
			}
			else 
			{
				oldItemList[key] = MiniJSON.Json.Deserialize(jsonStr) as List<object>;
			}
		}

	}
	
	public static bool IsNewItem(string type, string itemId) {
		initial();
		// type must be one of the five index keys, or the dictionary lookup throws.
		return !oldItemList[type].Contains(itemId);
	}
	
	public static void OnNewItemClick(string type, string itemId) {
		initial();
		oldItemList[type].Add(itemId);
		string data = MiniJSON.Json.Serialize(oldItemList[type]);
		PlayerPrefs.SetString(PlayerPrefsKey(type), data);
		PlayerPrefs.Save();
	}
	
}
