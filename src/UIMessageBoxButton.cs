/*
 * A button of a UIMessageBox: Show places the ResourcePath prefab under it with Text on its label, and a
 * click on the prefab (its UIButtonMessage sends OnReceiveClickNotify here) raises OnClick.
 */
using System;
using UnityEngine;

public class UIMessageBoxButton : MonoBehaviour
{
    public string ResourcePath = null;
    public string Text;
    public event Action OnClick;

    public void Show()
    {
        GameObject button = Instantiate(Resources.Load(ResourcePath)) as GameObject;
        button.transform.parent = transform;
        button.transform.localScale = new Vector3(1, 1, 1);
        button.transform.localPosition = new Vector3(0, 0, 0);
        button.GetComponentInChildren<UILabel>().text = Text;
        foreach (UIButtonMessage message in button.GetComponentsInChildren<UIButtonMessage>())
        {
            message.target = gameObject;
            message.functionName = "OnReceiveClickNotify";
        }
    }

    void OnReceiveClickNotify()
    {
        if (OnClick != null)
        {
            OnClick();
        }
    }
}
