/*
 * Holds string fields marked Persistent: network lists kept as a current and an Old copy each, a
 * purchase list, and the background image as Base64 text.
 */
using UnityEngine;
using System.Security.Cryptography;

[Persistent("YW", true)]
public class PlayerPreferences : PersistentMonoSingleton<PlayerPreferences>
{
	#region Network cached

	[Persistent("", false)] public string ClassroomList;
	[Persistent("", false)] public string OldClassroomList;

	[Persistent("", false)] public string SongList;
	[Persistent("", false)] public string OldSongList;

	[Persistent("", false)] public string StoryList;
	[Persistent("", false)] public string OldStoryList;

	[Persistent("", false)] public string AppList;
	[Persistent("", false)] public string OldAppList;

	[Persistent("", false)] public string NewStoreList;
	[Persistent("", false)] public string OldStoreList;
	/// <summary>
	/// PurchaseList has no Old counterpart, unlike the list pairs above it.
	/// </summary>
	[Persistent("", false)] public string PurchaseList;

	#endregion

	#region Background Texture

	/// <summary>
	/// The background image lives here only as Base64 text, so it has to be encoded before it is
	/// stored and decoded before it is used.
	/// </summary>
	[Persistent("", false)] public string BgBase64String;

	#endregion
}
