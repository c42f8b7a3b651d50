/*
 * Saves a Quaternion as Base64 of its x, y, z, w floats through ConverterUtils and reads them back
 * in the same order.
 */
using UnityEngine;

public class QuaternionPlayerPrefsStrategyImpl : PlayerPrefsStrategyInterface
{
	public void writeToPlayerPrefs(string key, object obj)
	{
		Quaternion q = (Quaternion) obj;
		float[] floatData = {q.x , q.y , q.z , q.w};
		string stringData = ConverterUtils.convertFloatArrayToString(floatData);
		
		PlayerPrefs.SetString(key, stringData);
	}
	
	public object readFromPlayerPrefs(string key)
	{		
		string stringData = PlayerPrefs.GetString(key);
		float[] floatData = ConverterUtils.convertStringToFloatArray(stringData);
		Quaternion q = Quaternion.identity;
		
		// A stored value that does not decode to exactly four floats, including a missing key,
		// reads back as identity.
		if(floatData.Length == 4)
		{
			q = new Quaternion(floatData[0] , floatData[1] , floatData[2] , floatData[3]);
		}
				
		return q;
	}
}
