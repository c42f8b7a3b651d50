/*
 * The window that tells the star points a child earned: Message is its text.
 */
using UnityEngine;

public class UIStarPointReward : MonoBehaviour
{
    public UILabel MessageLabel;

    public string Message
    {
        get { return MessageLabel.text; }
        set { MessageLabel.text = value; }
    }
}
