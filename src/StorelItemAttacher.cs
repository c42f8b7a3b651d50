/*
 * A store item's product: Attach names the item by its type digit (1 song, 2 story, 3 game), its place
 * and its ProductID, and puts the name and price on its labels; the properties read the product map.
 */
using System.Collections.Generic;
using UnityEngine;

public class StorelItemAttacher : MonoBehaviour
{
    public GameObject Item;
    public Dictionary<string, object> ItemMap;
    public int Counter;

    private string Value(string key)
    {
        return ItemMap.ContainsKey(key) && ItemMap[key] != null ? ItemMap[key].ToString() : string.Empty;
    }

    public string ProductID { get { return Value("ProductID"); } }
    public string ProductName { get { return Value("ProductName"); } }
    public string ProductPrice { get { return Value("ProductPrice"); } }
    public string ProductType { get { return Value("ProductType"); } }
    public string StartPrice { get { return Value("StartPrice"); } }
    public string ItemType { get { return Value("ItemType"); } }
    public string ItemID { get { return Value("ItemID"); } }
    public string ItemIDList { get { return Value("ItemIDList"); } }
    public string InfoPic { get { return Value("InfoPic"); } }
    public bool IsPackage { get { return Value("IsPackage") == "1" || Value("IsPackage") == "True"; } }

    public void Attach()
    {
        string digit = ItemType == "song" ? "1" : ItemType == "story" ? "2" : "3";
        Item.name = string.Format("{0}{1:000}_{2}", digit, Counter, ProductID);
        Item.transform.FindChild("Name").GetComponent<UILabel>().text = ProductName;
        Item.transform.FindChild("Price").GetComponent<UILabel>().text = ProductPrice;
    }
}
