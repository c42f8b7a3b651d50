/*
 * Returns the Android plugin's version code as text and its version name, or "0" and an empty name
 * when running in the editor.
 */
using UnityEngine;

public class SystemVersion
{
	public static string Code()
	{
        if (Application.isEditor)
        { return "0"; }
		return AndroidVersion.Code().ToString();
	}

	public static string Name()
	{
        if (Application.isEditor)
        { return string.Empty; }
		return AndroidVersion.Name();
	}
}
