/*
 * Sets up a lobby menu's item from its data: names it (999 minus its place, then _ and its ID, so the
 * menus can find, rename and order it), places it in the menu's grid and sends its taps to the menu.
 * A movie item keeps its file in its filename label and shows Deleted when the child deleted it; a
 * pretest item keeps its exam in its GameID label.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class CreateLobbyItem
    {
        private static void Place(GameObject item, GameObject list, GameObject menu, string name, string function)
        {
            item.name = name;
            item.transform.parent = list.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            UIButtonMessage message = item.GetComponent<UIButtonMessage>();
            message.target = menu;
            message.functionName = function;
        }

        private static void SetLabel(GameObject item, string child, string text)
        {
            Transform label = item.transform.FindChild(child);
            if (label != null)
            {
                label.GetComponent<UILabel>().text = text;
            }
        }

        public static void CreateNormalItem(Dictionary<string, object> elem, GameObject list, GameObject item, GameObject menu, int count)
        {
            Place(item, list, menu, string.Format("{0}_{1}", 999 - count, elem["ItemID"]), "OnClick");
            SetLabel(item, "Name", elem["ItemName"].ToString());
        }

        public static void CreateMovieItem(Dictionary<string, object> elem, GameObject list, GameObject item, GameObject menu, int count, bool isDeleted)
        {
            Place(item, list, menu, string.Format("{0}{1}_{2}", isDeleted ? "y-" : string.Empty, 999 - count, elem["ItemID"]), "OnClick");
            SetLabel(item, "Name", elem["ItemName"].ToString());
            SetLabel(item, "filename", elem["URL"].ToString());
            item.transform.FindChild("Deleted").gameObject.SetActive(isDeleted);
        }

        public static void CreatePreTestItem(string examId, GameObject list, GameObject item, GameObject menu, int count)
        {
            Place(item, list, menu, string.Format("{0}_pretestExam{1}", 999 - count, examId), "ClickPretest");
            SetLabel(item, "GameID", examId);
        }

        public static void CreatePreTestButton(string name, GameObject item, GameObject list, GameObject menu)
        {
            Place(item, list, menu, name, "OnPreTestClick");
        }
    }
}
