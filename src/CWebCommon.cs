/*
 * Keeps a static in-memory cookie store keyed only by URL host and builds a Cookie header string
 * from it. It also converts cookies to JSON, reports network reachability and parses URL query
 * strings into maps.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using UnityEngine;
using MiniJSON;

public class CWebCommon {
	
	static Dictionary<string, CookieCollection> m_mapCookies = new Dictionary<string, CookieCollection>();
	public static void ClearCookies() {

		m_mapCookies.Clear ();
		
	}
	public static CookieCollection GetCookies(string url) {

		Uri u = new Uri(url);

		string host = u.Host;
		
		if (m_mapCookies.ContainsKey(host)) {

			return m_mapCookies[host];
			
		}
		
		return null;
		
	}
	
	public static string GetCookieHeader(string url) {

		CookieCollection cc = CWebCommon.GetCookies(url);

		if (cc != null) {

			List<string> strCookies = new List<string> ();

			foreach (Cookie ck in cc) {

				strCookies.Add(string.Format ("{0}={1}", ck.Name, ck.Value));

			}

			// Cookies a=1 and b=2 give "a=1; b=2".
			return string.Join ("; ", strCookies.ToArray ());

		}

		return string.Empty;

	}
	
	public static void SetCookies(string url, CookieCollection cookie) {

		if (cookie != null) {

			Uri u = new Uri(url);

			string host = u.Host;
			
			if (m_mapCookies.ContainsKey(host)) {

				// Adds to the host's existing collection instead of replacing it.
				m_mapCookies[host].Add(cookie);
				
			} else {

				// Stores the caller's own collection object, so later additions for this host
				// change that object.
				m_mapCookies[host] = cookie;
				
			}
		}
	}
	
	public static void DelCookies(string url) {

		Uri u = new Uri(url);

		m_mapCookies.Remove(u.Host);
		
	}
	
	///<summary>
	///CookieCollection to Json
	///</summary>
	///<param name="cookies">The cookies to convert.</param> 
	///<returns>Json string:{"key":"value"}</returns> 
	public static string CookesToJson(CookieCollection cookies) {

		var dict = new Dictionary<string, string> ();
	
		foreach (Cookie c in cookies) {

			// Values are URL-unescaped, and a later cookie with the same name overwrites an
			// earlier one.
			dict [c.Name] = WWW.UnEscapeURL(c.Value);
	
		}
	
		return Json.Serialize (dict);
	
	}

	public static bool IsConnectedToInternet {

		get {return Application.internetReachability != NetworkReachability.NotReachable;}

	}

	public static Dictionary<string, string> ParseUrlQueryString(string url) {

		var queries = new Dictionary<string, string> ();

		try {

			var uri = new Uri(url);
	
			var querstr = uri.Query;
	
			querstr = querstr.TrimStart (new char[]{'?'});

			var querySplits = querstr.Split (new char[]{'&'});

			foreach (var itr in querySplits) {
	
				var param = itr.Split (new char[]{'='}, 2);
	
				if (param.Length == 2) {
	
					queries [param [0]] = param [1];
	
				}
	
			}
			
		} catch (Exception ex) {
			
			Debug.Log (ex.Message);
			
		}
	
		return queries;
	
	}

	public static string GetUrlQueryValue(string url, string key) {

		var nvs = ParseUrlQueryString (url);

		return nvs.ContainsKey (key) ? nvs [key] : string.Empty;

	}
	
}
