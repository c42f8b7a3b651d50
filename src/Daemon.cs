/*
 * One instance of T for the whole run: Instance finds the one that exists or makes it on a new object
 * named after the type, kept across scene loads.
 */
using UnityEngine;

public class Daemon<T> : MonoBehaviour where T : Daemon<T>
{
    private static T mInstance = null;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject go = new GameObject("#" + typeof(T).Name);
                DontDestroyOnLoad(go);
                mInstance = go.AddComponent<T>();
            }
            return mInstance;
        }
    }
}
