/*
 * The device's child lock: the app filter keeps the child in the approved apps while it is enabled.
 */
using UnityEngine;

public class ChildLock
{
    private static AndroidJavaClass setup = new AndroidJavaClass("com.QualeZa.UnityPlugin.AppFilter.Setup");

    public static void Enable()
    {
        setup.SetStatic<bool>("isLocked", true);
    }

    public static void Disable()
    {
        setup.SetStatic<bool>("isLocked", false);
    }
}
