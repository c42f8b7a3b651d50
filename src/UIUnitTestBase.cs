/*
 * A panel of the unit-test scene: UIUnitTestMain shows a button for each active panel on its object,
 * which shows or hides it, and draws the shown panels' OnGUILayout.
 */
using UnityEngine;

public abstract class UIUnitTestBase : MonoBehaviour
{
    public bool IsActive = true;
    public bool IsShow = false;

    public abstract void OnGUILayout();
}
