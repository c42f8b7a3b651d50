/*
 * Stores a string as is; a missing key reads back as an empty string.
 */
using UnityEngine;

public class StringPlayerPrefsStrategyImpl : PlayerPrefsStrategyInterface
{
    public void writeToPlayerPrefs(string key, object obj)
    {
        PlayerPrefs.SetString(key, (string) obj);
    }
    
    public object readFromPlayerPrefs(string key)
    {
        return PlayerPrefs.GetString(key);
    }
}
