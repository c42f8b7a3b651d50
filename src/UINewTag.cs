/*
 * The "new" mark of a lobby item whose object is named KIND_ITEMID: its NewTag child shows while
 * LobbyMenuItemStorage has not recorded the item as seen under Type; a click records it.
 */
using UnityEngine;

public class UINewTag : MonoBehaviour
{
    public string Type;

    public bool IsShow
    {
        get { return LobbyMenuItemStorage.IsNewItem(Type, ItemId()); }
    }

    private string ItemId()
    {
        return name.Substring(name.IndexOf("_") + 1);
    }

    void Start()
    {
        Reflash();
    }

    public void Reflash()
    {
        Transform tag = transform.FindChild("NewTag");
        if (tag != null)
        {
            tag.gameObject.SetActive(IsShow);
        }
    }

    public void OnNewItemClick()
    {
        if (IsShow)
        {
            LobbyMenuItemStorage.OnNewItemClick(Type, ItemId());
        }
        Reflash();
    }
}
