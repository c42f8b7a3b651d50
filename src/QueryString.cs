/*
 * Joins dictionary entries into "key=value" pairs separated by "&", writing keys and values as
 * given, with no URL encoding.
 */
using System.Collections.Generic;

public class QueryString
{
	public static string ToString(Dictionary<string, string> data)
	{
		List<string> args = new List<string>();
		foreach (var kv in data) {
			args.Add(string.Format("{0}={1}", kv.Key, kv.Value));
		}
		// For example, {a:"1", b:"2"} gives "a=1&b=2" in dictionary enumeration order, and an
		// empty dictionary gives an empty string.
		return string.Join("&", args.ToArray());
	}
}
