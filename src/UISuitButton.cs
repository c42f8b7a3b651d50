/*
 * Shows this object only when the selected suit index equals DefineSelectIndex; this is checked
 * once at Start.
 */
using UnityEngine;

public class UISuitButton : MonoBehaviour
{
    public int DefineSelectIndex;

    void Start()
    {
        gameObject.SetActive(UISuit.SelectedIndex == DefineSelectIndex);
    }
}
