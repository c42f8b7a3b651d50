/*
 * Forwards every read and write to the one strategy given at construction, so each stored type
 * needs its own context instance.
 */
using UnityEngine;

public class PlayerPrefsContext
{
	private PlayerPrefsStrategyInterface playerPrefsStrategyInterface;
	
	public PlayerPrefsContext(PlayerPrefsStrategyInterface playerPrefsStrategyInterface)
	{
		this.playerPrefsStrategyInterface = playerPrefsStrategyInterface;
	}
	
	public void writeToPlayerPrefs(string key, object obj)
	{
		playerPrefsStrategyInterface.writeToPlayerPrefs(key, obj);
	}
	
	public object readFromPlayerPrefs(string key)
	{
		return playerPrefsStrategyInterface.readFromPlayerPrefs(key);
	}
}
