/*
 * Stores a bool as 1 or 0; on read only 1 counts as true, so a missing key reads false.
 */
using UnityEngine;

public class BoolPlayerPrefsStrategyImpl : PlayerPrefsStrategyInterface
{
    public void writeToPlayerPrefs(string key, object obj)
    {
        bool boolData = (bool) obj;
        PlayerPrefs.SetInt(key, boolData ? 1 : 0);
    }
    
    public object readFromPlayerPrefs(string key)
    {
        int intData = PlayerPrefs.GetInt(key);
        return intData == 1;
    }
}
