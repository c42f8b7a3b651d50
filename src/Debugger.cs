/*
 * Debug printing: Dictionary logs each key and value.
 */
using System.Collections.Generic;
using UnityEngine;

public class Debugger
{
    public static void Dictionary<TKey, TValue>(Dictionary<TKey, TValue> dictionary)
    {
        foreach (var pair in dictionary)
        {
            Debug.Log(string.Format("{0} : {1}", pair.Key, pair.Value));
        }
    }
}
