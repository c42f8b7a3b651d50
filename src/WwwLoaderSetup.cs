/*
 * Holds one request's settings: BaseUrl, Crc, Version, query, post fields and headers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WwwLoaderSetup
{
    public string BaseUrl;
    public uint Crc;
    public int Version = 1;

    public Dictionary<string, string> Get = new Dictionary<string, string>();
    public Dictionary<string, object> Post = new Dictionary<string, object>();
    public Dictionary<string, string> Headers = new Dictionary<string, string>();

    public bool IsUsedMemoryCache; // 内存缓存的话需要设置这个

    public string Url
    {
        get
        {
            // With no Get entries, BaseUrl comes back unchanged, with no "?" added.
            if (Get.Count == 0)
                return BaseUrl;
            // For example, BaseUrl "api/list" with Get {page:"2"} gives "api/list?page=2", with
            // the query built by QueryString.ToString.
            return string.Format("{0}?{1}",
                BaseUrl, QueryString.ToString(Get));
        }
    }
}
