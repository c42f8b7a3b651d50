/*
 * One instance of T for the whole run (a Daemon) whose [Persistent] fields live in PlayerPrefs. A field's
 * key is the class's Persistent name (else the type's name), a dot, and the field's own Persistent name
 * (else the field's name): PlayerPreferences.ClassroomList is "YW.ClassroomList". Awake reads the stored
 * fields that update on instantiation (by their own flag or their class's); OnDestroy writes them all.
 * Each field type is stored through the strategy for that type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class PersistentMonoSingleton<T> : Daemon<T> where T : PersistentMonoSingleton<T>
{
    private static readonly Dictionary<Type, PlayerPrefsContext> mContexts = new Dictionary<Type, PlayerPrefsContext>
    {
        { typeof(bool), new PlayerPrefsContext(new BoolPlayerPrefsStrategyImpl()) },
        { typeof(int), new PlayerPrefsContext(new IntPlayerPrefsStrategyImpl()) },
        { typeof(float), new PlayerPrefsContext(new FloatPlayerPrefsStrategyImpl()) },
        { typeof(string), new PlayerPrefsContext(new StringPlayerPrefsStrategyImpl()) },
        { typeof(Color), new PlayerPrefsContext(new ColorPlayerPrefsStrategyImpl()) },
        { typeof(Quaternion), new PlayerPrefsContext(new QuaternionPlayerPrefsStrategyImpl()) },
        { typeof(Vector2), new PlayerPrefsContext(new Vector2PlayerPrefsStrategyImpl()) },
        { typeof(Vector3), new PlayerPrefsContext(new Vector3PlayerPrefsStrategyImpl()) },
    };

    private IEnumerable<KeyValuePair<PlayerPrefEntry, bool>> Entries()
    {
        Persistent owner = (Persistent)Attribute.GetCustomAttribute(typeof(T), typeof(Persistent));
        string prefix = owner != null && owner.name != string.Empty ? owner.name : typeof(T).Name;
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            Persistent persistent = (Persistent)Attribute.GetCustomAttribute(field, typeof(Persistent));
            if (persistent == null)
            {
                continue;
            }
            string key = prefix + "." + (persistent.name != string.Empty ? persistent.name : field.Name);
            bool update = persistent.updateOnInstantiation || (owner != null && owner.updateOnInstantiation);
            yield return new KeyValuePair<PlayerPrefEntry, bool>(new PlayerPrefEntry(key, field.Name, field.GetValue(this), field.FieldType), update);
        }
    }

    protected virtual void Awake()
    {
        foreach (KeyValuePair<PlayerPrefEntry, bool> entry in Entries())
        {
            if (entry.Value && PlayerPrefs.HasKey(entry.Key.attributeName))
            {
                typeof(T).GetField(entry.Key.fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .SetValue(this, mContexts[entry.Key.fieldType].readFromPlayerPrefs(entry.Key.attributeName));
            }
        }
    }

    protected virtual void OnDestroy()
    {
        foreach (KeyValuePair<PlayerPrefEntry, bool> entry in Entries())
        {
            if (entry.Key.fieldValue != null)
            {
                mContexts[entry.Key.fieldType].writeToPlayerPrefs(entry.Key.attributeName, entry.Key.fieldValue);
            }
        }
        PlayerPrefs.Save();
    }
}
