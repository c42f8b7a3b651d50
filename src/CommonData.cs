/*
 * Loads each CSV table listed in mTableDefine from Resources, once per run. Each table is stored
 * under its alias as a map from row id to row cells. UIContent returns the second cell of a row,
 * or the id wrapped in asterisks when the row is missing. For example, a missing 500001 gives
 * "*500001*".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Eppy;

public class CommonData : Daemon<CommonData>
{
    List<Tuple<string, string>> mTableDefine = new List<Tuple<string, string>>();
    Dictionary<string, Dictionary<int, List<string>>> mData = new Dictionary<string, Dictionary<int, List<string>>>();

    /// <summary>
    /// The flag is static, so LoadTable reads the tables only once per run. The table list is
    /// filled in Awake, so Awake must run before the first LoadTable.
    /// </summary>
    static bool mIsInitial = false;

    void Awake()
    {
        mTableDefine.Add(Tuple.Create("Table/ui_content_cn", "UIContent"));
    }

    public void LoadTable()
    {
        if (mIsInitial == true)
        {
            return;
        }

        foreach (var item in mTableDefine)
        {
            TextAsset tx = Resources.Load(item.Item1) as TextAsset;

            mData.Add(item.Item2, CsvReader.ToDictionary(tx.text));
        }

        mIsInitial = true;
    }
    
    public string UIContent(int id)
    {
        Daemon<CommonData>.Instance.LoadTable();

        if (mData["UIContent"].ContainsKey(id))
        {
            return mData["UIContent"][id][1];
        }
        else
        {
            return string.Format("*{0}*", id);
        }
    }

}
