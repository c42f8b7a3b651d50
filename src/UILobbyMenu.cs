/*
 * Base of the lobby's menus. Awake loads the item prefab PrefabName from AssetBundle/UIContentItem,
 * finds the menu's grid (list) and the lobby, and then (once the menu has set it) posts the menu's
 * PostJson to lobby/GetParentDisplayList, whose answer goes to fnCallBack; Request posts it again. The helpers pad the grid with TempItem
 * placeholders (no new tag), load item icons through LobbyMenuItemIconLoader, dim the play-all button and clear the
 * grid; ItemCallBackComplete hides the menu's Loading mark.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebService;

public abstract class UILobbyMenu : MonoBehaviour
{
    public bool ShowBanner;
    public List<object> NewBuySongList = new List<object>();
    public List<object> NewBuyStoryList = new List<object>();
    public List<GameObject> NewBuySongItemList = new List<GameObject>();
    public List<GameObject> NewBuyStoryItemList = new List<GameObject>();
    public List<GameObject> AppItemList = new List<GameObject>();
    public List<GameObject> ClassroomItemList = new List<GameObject>();

    protected string PrefabName;
    protected string PostJson;
    protected GameObject ItemPrefab;
    protected UIGrid list;
    protected UILobby Lobby;
    protected bool _isPress;

    protected void Awake()
    {
        ItemPrefab = Resources.Load("AssetBundle/UIContentItem/" + PrefabName) as GameObject;
        list = GetComponentInChildren<UIGrid>();
        Lobby = FindObjectOfType(typeof(UILobby)) as UILobby;
        StartCoroutine(RequestAfterAwake());
    }

    private IEnumerator RequestAfterAwake()
    {
        yield return null;
        Request();
    }

    public void Request()
    {
        if (!string.IsNullOrEmpty(PostJson))
        {
            CWebService.RequestWithConnectUI("lobby/GetParentDisplayList", PostJson, true, fnCallBack);
        }
    }

    public abstract void fnCallBack(CWebServiceResult result);

    public virtual void OnClick(GameObject button)
    {
    }

    /// <summary>
    /// Fills the grid with placeholders up to whole rows, and to at least the given number of rows, in place of
    /// the earlier refresh's.
    /// </summary>
    protected void AutoAddTempItem(ref int count, int rows, GameObject prefab, UIGrid grid)
    {
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            if (grid.transform.GetChild(i).name.EndsWith("_TempItem"))
            {
                DestroyImmediate(grid.transform.GetChild(i).gameObject);
            }
        }
        int perLine = Mathf.Max(1, grid.maxPerLine);
        int total = Mathf.Max(rows * perLine, (count + perLine - 1) / perLine * perLine);
        while (count < total)
        {
            GameObject item = Instantiate(prefab) as GameObject;
            item.name = string.Format("{0}_TempItem", 999 - count);
            item.transform.parent = grid.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.GetComponent<BoxCollider>().enabled = false;
            UINewTag tag = item.GetComponent<UINewTag>();
            if (tag != null)
            {
                DestroyImmediate(tag);
            }
            item.transform.FindChild("NewTag").gameObject.SetActive(false);
            count++;
        }
    }

    protected void ItemCallBackComplete()
    {
        Transform loading = transform.FindChild("Loading");
        if (loading != null)
        {
            loading.gameObject.SetActive(false);
        }
    }

    protected void SetPlayBtnAlpha(float alpha)
    {
        Transform playAll = list.transform.FindChild("0_PlayAll");
        if (playAll != null)
        {
            foreach (UIWidget widget in playAll.GetComponentsInChildren<UIWidget>())
            {
                widget.alpha = alpha;
            }
        }
    }

    protected IEnumerator LoadItemImage(string image, GameObject item, float alpha)
    {
        yield return StartCoroutine(LobbyMenuItemIconLoader.Instance.Load(image, item, alpha));
    }

    protected void ListItemClear(int from)
    {
        while (list.transform.childCount > from)
        {
            DestroyImmediate(list.transform.GetChild(from).gameObject);
        }
    }
}
