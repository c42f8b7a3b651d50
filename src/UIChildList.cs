/*
 * Builds child cards from the dictionaries in Setups and lays them out in a grid that is reshaped
 * for portrait or landscape. Each card's buttons carry a ChildProperty with that child's data.
 * UIButtonMessage routes clicks back here, by method name, to EnterLobby or ModifyDefaultChild.
 * Layout changes are applied through the Reposition coroutine so the grid and centering run on
 * later frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(UIGrid))]
[RequireComponent(typeof(UICenterChildren))]
public class UIChildList : MonoBehaviour
{
    private UIGrid mGrid;
    private UICenterChildren mCenter;
    /// <summary>
    /// Each entry is read as a Dictionary&lt;string, object&gt; with the keys photo, sex, state,
    /// nickname and id.
    /// </summary>
    public List<object> Setups = new List<object>();

    void Awake()
    {
        mGrid = GetComponent<UIGrid>();
        mCenter = GetComponent<UICenterChildren>();
    }

    void Start()
    {
        int index = 0;
        foreach (object item in Setups) 
        {
            // With index starting at 0, only the first three entries (0, 1, 2) get a card; the
            // rest are ignored.
            if (index > 2) { break; }
            else
            {
                Dictionary<string, object> obj = item as Dictionary<string, object>;
                GenChildObject(obj);
                index ++;
            }
        }
        StartCoroutine(Reposition());
    }

    void Update()
    {
        // The check against maxPerLine makes each branch reconfigure only once per orientation
        // change, not every frame.
        if (ScreenOrientationController.IsInPortrait())
        {
            if (mGrid.maxPerLine != 1)
            {
                mGrid.maxPerLine = 1;
                mGrid.cellWidth = 250;
                mGrid.cellHeight = 250;
                StartCoroutine(Reposition());
            }
        }
        else if (ScreenOrientationController.IsInLandscape())
        {
            if (mGrid.maxPerLine != 3)
            {
                mGrid.maxPerLine = 3;
                mGrid.cellWidth = 220;
                mGrid.cellHeight = 200;
                StartCoroutine(Reposition());
            }
        }
    }

    private IEnumerator Reposition()
    {
        // Waiting a frame lets newly created children register before the grid lays them out. The
        // second wait lets centering use the grid's new positions.
        yield return null;
        mGrid.repositionNow = true;
        yield return null;
        mCenter.repositionNow = true;
    }

    private void GenChildObject(Dictionary<string, object> param)
    {
        string url = param["photo"].ToString();

        // A null sex falls back to "M", and a null state to empty, which later selects EnterLobby.
        string sex = "M";
        if (param["sex"] != null)
        {
            sex = param["sex"].ToString();
        }

        string state = string.Empty;
        if (param["state"] != null)
        {
            state = param["state"].ToString();
        }

        string nickname = param["nickname"].ToString();
        string id = param["id"].ToString();
        GameObject obj = Object.Instantiate(Resources.Load("AssetBundle/Prefab/Child")) as GameObject;
        obj.transform.parent = this.transform;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = new Vector3(0, 0, -10);
        
        foreach (UILabel label in obj.GetComponentsInChildren<UILabel>())
        {
            // A nickname of exactly "Default" is replaced by a fixed prompt label instead of being
            // shown.
            if (nickname == "Default")
            {
                label.text = "修改小孩";
            }
            else
            {
                label.text = nickname;
            }
        }

        foreach (UIButtonMessage btn in obj.GetComponentsInChildren<UIButtonMessage>())
        {
            // The data is stored on each button's own object because the click handlers receive
            // that object as the sender and read it back.
            ChildProperty prop = btn.gameObject.AddComponent<ChildProperty>();
            prop.Id = id;
            prop.PhotoUrl = url;
            prop.Nickname = nickname;
            prop.Sex = sex;

            btn.target = this.gameObject;
            // Only state "C" sends the click to ModifyDefaultChild; any other value, including
            // empty, enters the lobby.
            if (state == "C")
            {
                btn.functionName = "ModifyDefaultChild";
            }
            else
            {
                btn.functionName = "EnterLobby";
            }
        }

        // Sex and Url are set right after AddComponent, before UIChildPhoto's Start reads them.
        UIChildPhoto childphoto = obj.AddComponent<UIChildPhoto>();
        childphoto.Sex = sex;
        childphoto.Url = url;
    }

    public void EnterLobby(GameObject sender)
    {
        ChildProperty prop = sender.GetComponent<ChildProperty>();

        // "cid" is the key AntiAddict reads to count play time, so entering the lobby also selects
        // whose time is counted.
        PlayerPrefs.SetString("cid", prop.Id);
        PlayerPrefs.SetString("ChildNickname", prop.Nickname);
        PlayerPrefs.SetString("ChildSex", prop.Sex);
        PlayerPrefs.SetString("ChildPhotoUrl", prop.PhotoUrl);

        LobbyMenuItemStorage.Clear();
        Teleportation.Goto("Lobby");
    }

    public void ModifyDefaultChild(GameObject sender)
    {
        ChildProperty prop = sender.GetComponent<ChildProperty>();
        GameObject childlock = new GameObject("UIModifyDefaultChild");
        UIModifyDefaultChild undc = childlock.AddComponent<UIModifyDefaultChild>();
        // Cid is set before the new component's Start runs, where it is put into the page URL.
        undc.Cid = prop.Id;
    }
}
