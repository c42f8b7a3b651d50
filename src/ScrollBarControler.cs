/*
 * Holds the lobby page's scroll bar for the lobby and its menus.
 */
using UnityEngine;

public class ScrollBarControler : MonoBehaviour
{
    public UIScrollBar ScrollBar;
}
