/*
 * Static wrappers over Unity's console logging at four levels; only v checks ReleaseStore.IsDev()
 * and stays silent when it returns false.
 */
using System;
using UnityEngine;

public class Logger
{
    public static void v(String message)
    {
        if (ReleaseStore.IsDev()) {
            Debug.Log(message);
        }
    }

    public static void d(String message)
    {
        Debug.Log(message);
    }

    public static void w(String message)
    {
        Debug.LogWarning(message);
    }

    public static void e(String message)
    {
        Debug.LogError(message);
    }
}
