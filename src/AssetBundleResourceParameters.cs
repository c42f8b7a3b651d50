/*
 * What AssetBundleManager.AddResource loads: the bundle's URL, version and CRC (LoadParam), the assets to
 * take from it by name and type (Requires; null takes them all), and whether to take them once the bundle
 * is there (IsAutoLoad) or only to download it into the cache.
 */
using System;
using System.Collections.Generic;

public class AssetBundleResourceParameters
{
    public class Param
    {
        public string Url;
        public int Version;
        public uint Crc;
    }

    public Param LoadParam = new Param();
    public bool IsAutoLoad = true;
    public Dictionary<string, Type> Requires = null;
}
