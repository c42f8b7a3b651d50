/*
 * Saves a Vector2 as Base64 of its x and y floats through ConverterUtils and reads them back in
 * order.
 */
using UnityEngine;

public class Vector2PlayerPrefsStrategyImpl : PlayerPrefsStrategyInterface
{
	public void writeToPlayerPrefs(string key, object obj)
	{
		Vector2 vector2 = (Vector2) obj;
		float[] floatData = {vector2.x , vector2.y};
		string stringData = ConverterUtils.convertFloatArrayToString(floatData);
		
		PlayerPrefs.SetString(key, stringData);
	}
	
	public object readFromPlayerPrefs(string key)
	{		
		string stringData = PlayerPrefs.GetString(key);
		float[] floatData = ConverterUtils.convertStringToFloatArray(stringData);
		Vector2 vector2 = Vector2.zero;
		
		// A stored value that does not decode to exactly two floats, including a missing key,
		// reads back as zero.
		if(floatData.Length == 2)
		{
			vector2 = new Vector2(floatData[0] , floatData[1]);
		}
				
		return vector2;
	}
}
