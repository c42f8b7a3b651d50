/*
 * Encodes a float array as Base64 of its raw bytes in machine byte order, and decodes it back; for
 * example, two floats become 8 bytes and 12 Base64 characters.
 */
using System;

public class ConverterUtils
{
	public static string convertFloatArrayToString(float[] floatArray)
	{
		Byte[] bytes = new Byte[floatArray.Length * 4]; //float is 4 bytes
		Buffer.BlockCopy(floatArray, 0, bytes, 0, bytes.Length);

		string str = Convert.ToBase64String(bytes);
		
		return str;
	}
	
	public static float[] convertStringToFloatArray(string str)
	{
		Byte[] bytes = Convert.FromBase64String(str);
		float[] floatArray = new float[bytes.Length / 4];//float is 4 bytes
		Buffer.BlockCopy(bytes, 0, floatArray, 0, bytes.Length);

		return floatArray;
	}
}
