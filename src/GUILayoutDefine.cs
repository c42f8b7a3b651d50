/*
 * The size of the unit-test panels' buttons and labels.
 */
using UnityEngine;

public class GUILayoutDefine
{
    public static GUILayoutOption[] Options = { GUILayout.Width(200), GUILayout.Height(100) };
}
