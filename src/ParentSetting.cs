/*
 * Keeps parent settings received as JSON in a static string map with lowercase keys and answers
 * queries from it. LimitTime and IsBuyLock look first in the current member's personal settings,
 * found by the cid player pref when personalization is on. They then look in the common settings
 * and finally fall back to a default. Nested settings are kept as JSON text and parsed again on
 * every query.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ParentSetting
{
    static public Dictionary<string, string> Setup = new Dictionary<string, string>();

    /// <summary>
    /// content must be a JSON object. Each value is stored via ToString, so a nested setting must
    /// arrive as a string holding JSON, and null becomes an empty string.
    /// </summary>
    static public void Set(string content)
    {
        var jsonDeserializedData = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;

        foreach (var item in jsonDeserializedData)
        {
            var value = string.Empty;
            if (item.Value != null)
            {
                value = item.Value.ToString();
            }

            // Lowercasing lets lookups such as clientpersonalize match whatever casing the server
            // sent; a repeated key overwrites the earlier value.
            var lowerCaseKey = item.Key.ToLower();

            if (Setup.ContainsKey(lowerCaseKey))
            {
                Setup[lowerCaseKey] = value;
            }
            else
            {
                Setup.Add(lowerCaseKey, value);
            }
        }
    }


    /// <summary>
    /// For example, with personalization on but no ClientPlayTimeLimit for this member and 10 in
    /// the common settings, the result is "10"; with neither, "5".
    /// </summary>
    static public string LimitTime()
    {
        if (IsClientPersonalize())
        {
            var cid = PlayerPrefs.GetString("cid");
            var personalSettings = ClientPersonalSettings(cid);

            if (personalSettings.ContainsKey("ClientPlayTimeLimit"))
            {
                return personalSettings["ClientPlayTimeLimit"].ToString();
            }
        }

        var commonSettings = ClientCommonSetting();

        if (commonSettings.ContainsKey("ClientPlayTimeLimit"))
        {
            return commonSettings["ClientPlayTimeLimit"].ToString();
        }

        return "5";
    }

       
    static public bool IsBuyLock()
    {
        if (IsClientPersonalize())
        {
            var cid = PlayerPrefs.GetString("cid");
            var personalSettings = ClientPersonalSettings(cid);

            if (personalSettings.ContainsKey("ClientBuyLock"))
            {
                // Only a value whose text is exactly 1 locks buying; a JSON true becomes True and
                // does not.
                return (personalSettings["ClientBuyLock"].ToString() == "1");
            }
        }

        var commonSettings = ClientCommonSetting();

        if (commonSettings.ContainsKey("ClientBuyLock"))
        {
            return (commonSettings["ClientBuyLock"].ToString() == "1");
        }

        return false;
    }


    static public bool IsClientPersonalize()
    {
        return Setup.ContainsKey("clientpersonalize")
            && Setup["clientpersonalize"] == "1";
    }

    static public Dictionary<string, object> ClientCommonSetting()
    {
        if (Setup.ContainsKey("clientcommonsetting") && !string.IsNullOrEmpty(Setup["clientcommonsetting"]))
        {
            return MiniJSON.Json.Deserialize(Setup["clientcommonsetting"]) as Dictionary<string, object>;
        }

        return new Dictionary<string, object>();
    }

    static public Dictionary<string, object> ClientPersonalSettings(string cid)
    {
        if (Setup.ContainsKey("clientpersonalsettings") && !string.IsNullOrEmpty(Setup["clientpersonalsettings"]))
        {
            var jsonDeserializedData = MiniJSON.Json.Deserialize(Setup["clientpersonalsettings"]) as List<object>;

            foreach (var item in jsonDeserializedData)
            {
                var d = item as Dictionary<string, object>;

                // The first entry whose MemberID text equals cid wins; when none matches, an empty
                // map is returned, so callers fall through to the common settings.
                if (d.ContainsKey("MemberID") && d["MemberID"].ToString() == cid)
                {
                    return d["PersonalSetting"] as Dictionary<string, object>;
                }
            }
        }

        return new Dictionary<string, object>();
    }
    
    static public bool IsWifiOnly()
    {
        return Setup.ContainsKey("wifionly")
            && Setup["wifionly"] == "1";
    }

    /// <summary>
    /// 回傳影片高低畫質標記
    /// </summary>
    /// <returns>Null or Empty return "s", ToLower value</returns>
    static public string MovieResolutionMark()
    {
        if (Setup.ContainsKey("movieres") && !string.IsNullOrEmpty(Setup["movieres"]))
        {
            return Setup["movieres"].ToLower();
        }

        return "s";
    }


}
