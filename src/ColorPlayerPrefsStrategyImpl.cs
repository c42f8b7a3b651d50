/*
 * Saves a Color as Base64 of its r, g, b, a floats through ConverterUtils and reads them back in
 * the same order.
 */
using UnityEngine;

public class ColorPlayerPrefsStrategyImpl : PlayerPrefsStrategyInterface
{
	public void writeToPlayerPrefs(string key, object obj)
	{
		Color color = (Color) obj;
		float[] floatData = {color.r , color.g , color.b , color.a};
		string stringData = ConverterUtils.convertFloatArrayToString(floatData);
		
		PlayerPrefs.SetString(key, stringData);
	}
	
	public object readFromPlayerPrefs(string key)
	{	
		string stringData = PlayerPrefs.GetString(key);
		float[] floatData = ConverterUtils.convertStringToFloatArray(stringData);
		Color color = Color.white;

		// A stored value that does not decode to exactly four floats, including a missing key,
		// reads back as white.
		if(floatData.Length == 4)
		{
			color = new Color(floatData[0] , floatData[1] , floatData[2] , floatData[3]);
		}
				
		return color;
	}
}
