/*
 * The Lobby scene: shows the star balance from PlayerMoney and fills the menus with the lists of
 * lobby/GetParentDisplayListAll, the classroom after the child's pretests of lobby/GetPreTest (both kept
 * in the memory cache). It records the child's activity on an item, refreshes a menu after a purchase
 * added items of its type, and opens the recharge flow; the songs' and stories' add buttons lead to the
 * store at the end of the page.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(PlayerMoney))]
[RequireComponent(typeof(UIFlowRecharge))]
public class UILobby : MonoBehaviour
{
    public UILabel StarPointNumber;
    public UIClassroomMenu ClassroomMenu;
    public UIAppMenu AppMenu;
    public UISongsMenu SongsMenu;
    public UIStoriesMenu StoriesMenu;
    public UIStoreMenu StoreMenu;
    public ScrollBarControler ScrollBarControler;

    private List<EItemType> mNeedAppend = new List<EItemType>();

    public string GetUID
    {
        get { return PlayerPrefs.GetString("uid"); }
    }

    public PlayerMoney Money
    {
        get { return GetComponent<PlayerMoney>(); }
    }

    void Start()
    {
        Money.OnLoadedFinish += (string starPoint, string uCoin) => StarPointNumber.text = starPoint;
        Money.Load();

        WwwTextLoader loader = WwwTextLoader.Create();
        loader.Setup.BaseUrl = ServerDefine.GameServerHost + "lobby/GetParentDisplayListAll";
        loader.Setup.Post.Add("MemberID", GetUID);
        loader.Setup.Post.Add("ChildID", PlayerPrefs.GetString("cid"));
        loader.Setup.IsUsedMemoryCache = true;
        loader.AddExceptionHandler<UIWwwLoaderManualRetry>();
        loader.AddLoading<UIWwwLoading>();
        loader.OnLoadedFinish += OnDisplayListLoaded;
        loader.Load();
    }

    private static List<object> List(Dictionary<string, object> lists, string key)
    {
        return lists.ContainsKey(key) ? lists[key] as List<object> : null;
    }

    private void OnDisplayListLoaded(string text)
    {
        if (this == null)
        {
            return;
        }
        Dictionary<string, object> lists = MiniJSON.Json.Deserialize(text) as Dictionary<string, object>;
        List<object> deleted = List(lists, "DeletedSongAndStoryList") ?? new List<object>();
        List<object> classrooms = List(lists, "ClassroomList");
        WwwTextLoader pretest = WwwTextLoader.Create();
        pretest.Setup.BaseUrl = ServerDefine.GameServerHost + "lobby/GetPreTest";
        pretest.Setup.Get.Add("ChildID", PlayerPrefs.GetString("cid"));
        pretest.Setup.IsUsedMemoryCache = true;
        pretest.AddExceptionHandler<UIWwwLoaderManualRetry>();
        pretest.OnLoadedFinish += (string exams) => OnPreTestLoaded(exams, classrooms);
        pretest.Load();
        AppMenu.RefreshItem(List(lists, "AppList"));
        SongsMenu.RefreshItem(List(lists, "SongList"), deleted);
        StoriesMenu.RefreshItem(List(lists, "StoryList"), deleted);
        StoreMenu.RefreshItem(List(lists, "PurchaseList"));
    }

    private void OnPreTestLoaded(string text, List<object> classrooms)
    {
        if (this == null)
        {
            return;
        }
        List<object> exams = new List<object>();
        foreach (Dictionary<string, object> exam in (List<object>)MiniJSON.Json.Deserialize(text))
        {
            exams.Add(exam["ExamID"]);
        }
        ClassroomMenu.RefreshPreTestItem(exams);
        ClassroomMenu.RefreshItem(classrooms);
    }

    public void ActRecord(GameObject item, string type)
    {
        WwwTextLoader loader = WwwTextLoader.Create();
        loader.Setup.BaseUrl = ServerDefine.GameServerHost + "lobby/ActRecord";
        loader.Setup.Post.Add("MemberID", GetUID);
        loader.Setup.Post.Add("ChildID", PlayerPrefs.GetString("cid"));
        loader.Setup.Post.Add("ItemID", item.name.Substring(item.name.IndexOf("_") + 1));
        loader.Setup.Post.Add("Type", type);
        loader.Load();
    }

    public void SetNeedAppend(EItemType type)
    {
        if (!mNeedAppend.Contains(type))
        {
            mNeedAppend.Add(type);
        }
    }

    /// <summary>
    /// After a purchase: the bought type's menu takes the new list of owned items when the purchase
    /// added to it.
    /// </summary>
    public void SetItemForStore(List<object> items, string itemType)
    {
        if (itemType == "song" && mNeedAppend.Remove(EItemType.song))
        {
            SongsMenu.RefreshItem(items);
        }
        else if (itemType == "story" && mNeedAppend.Remove(EItemType.story))
        {
            StoriesMenu.RefreshItem(items);
        }
        else if (itemType == "game" && mNeedAppend.Remove(EItemType.classroom))
        {
            ClassroomMenu.RefreshItem(items);
        }
        mNeedAppend.Remove(EItemType.store);
    }

    public void OnRechargeClick()
    {
        GetComponent<UIFlowRecharge>().Begin();
    }

    void OnSongAddButtonClicked()
    {
        ScrollBarControler.ScrollBar.scrollValue = 1;
    }

    void OnStoryAddButtonClicked()
    {
        ScrollBarControler.ScrollBar.scrollValue = 1;
    }
}
