/*
 * Draws a toggle button for each UIUnitTestBase on this object, three to a row. It then calls
 * OnGUILayout for every active test whose IsShow is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIUnitTestMain : MonoBehaviour
{

    void OnGUI()
    {
        GUILayout.BeginVertical("Box");

		// Rebuilt on every OnGUI call. The row key advances when a set reaches three, so seven
		// tests give rows of 3, 3 and 1.
		Dictionary<int, HashSet<UIUnitTestBase>> itemListDic = new Dictionary<int, HashSet<UIUnitTestBase>>();
		int countPerLine = 3;
		int index = 0;
		foreach (UIUnitTestBase uiUnitTest in GetComponents<UIUnitTestBase>())
		{
			if(!itemListDic.ContainsKey(index))
			{
				itemListDic.Add(index, new HashSet<UIUnitTestBase>());
			}
			itemListDic[index].Add(uiUnitTest);
			if(itemListDic[index].Count >= countPerLine)
			{
				index ++;
			}
		}
		foreach(HashSet<UIUnitTestBase> uiUnitTestSet in itemListDic.Values)
		{
			GUILayout.BeginHorizontal();
			foreach(UIUnitTestBase uiUnitTest in uiUnitTestSet)
			{
				// An inactive test keeps its place in a row but gets no button, so that row shows
				// fewer than three.
				if(uiUnitTest.IsActive == false)
				{
					continue;
				}
	            if (GUILayout.Button(uiUnitTest.GetType().ToString(), GUILayoutDefine.Options))
	            {
	                uiUnitTest.IsShow = !uiUnitTest.IsShow;
					
	            }
			}
			GUILayout.EndHorizontal();
		}


        GUILayout.EndVertical();
        // Test panels are drawn below the button box, in component order.
        foreach (UIUnitTestBase uiUnitTest in GetComponents<UIUnitTestBase>())
        {
            if (uiUnitTest.IsActive && uiUnitTest.IsShow)
            {
                uiUnitTest.OnGUILayout();
            }
        }
    }
}
