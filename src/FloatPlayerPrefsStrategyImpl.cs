/*
 * Stores a float directly; the unboxing cast throws unless obj holds a float, and a missing key
 * reads 0.
 */
using UnityEngine;

public class FloatPlayerPrefsStrategyImpl : PlayerPrefsStrategyInterface
{
    public void writeToPlayerPrefs(string key, object obj)
    {
        PlayerPrefs.SetFloat(key, (float) obj);
    }
    
    public object readFromPlayerPrefs(string key)
    {
        return PlayerPrefs.GetFloat(key);
    }
}
