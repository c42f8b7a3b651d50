/*
 * Carries the parent object, the receiver, the result callback name and the StorelItemAttacher for
 * a shop confirmation box.
 */
using UnityEngine;

public class UIShopConfirmBoxParameter
{
    public GameObject Parent;
    public GameObject EventReceiver;
    public string CallWhenResult;
    public StorelItemAttacher Attacher;
}
