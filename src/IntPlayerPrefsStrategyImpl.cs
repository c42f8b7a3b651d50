/*
 * Stores an int directly; obj must box exactly an int, and a missing key reads 0.
 */
using UnityEngine;

public class IntPlayerPrefsStrategyImpl : PlayerPrefsStrategyInterface
{
    public void writeToPlayerPrefs(string key, object obj)
    {
        PlayerPrefs.SetInt(key, (int) obj);
    }
    
    public object readFromPlayerPrefs(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
}
