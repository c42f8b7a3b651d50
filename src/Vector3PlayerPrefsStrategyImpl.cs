/*
 * Saves a Vector3 as Base64 of its x, y and z floats through ConverterUtils and reads them back in
 * order.
 */
using UnityEngine;

public class Vector3PlayerPrefsStrategyImpl : PlayerPrefsStrategyInterface
{
	public void writeToPlayerPrefs(string key, object obj)
	{
		Vector3 vector3 = (Vector3) obj;
		float[] floatData = {vector3.x , vector3.y , vector3.z};
		string stringData = ConverterUtils.convertFloatArrayToString(floatData);
		
		PlayerPrefs.SetString(key, stringData);
	}
	
	public object readFromPlayerPrefs(string key)
	{		
		string stringData = PlayerPrefs.GetString(key);
		float[] floatData = ConverterUtils.convertStringToFloatArray(stringData);
		Vector3 vector3 = Vector3.zero;
		
		// A stored value that does not decode to exactly three floats, including a missing key,
		// reads back as zero.
		if(floatData.Length == 3)
		{
			vector3 = new Vector3(floatData[0] , floatData[1] , floatData[2]);
		}
				
		return vector3;
	}
}
