/*
 * Test panel that times three ways of loading through AssetBundleManager: one remote bundle, every
 * file in a local icon folder as separate bundles, and a Resource URL that requires a "Child"
 * GameObject. Each button clears earlier results, adds parameters, calls Load and records the
 * start time. OnResourceLoaded collects the named objects into mResources, and OnFinishLoaded logs
 * the elapsed time. The result area shows progress and offers cloning or display once "Cube",
 * "Cube1" or "icons" arrive. Awake subscribes to both events, so loads started from the GUI report
 * back here.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
/// Guarantees that GetComponent in Awake finds a manager on this object.
/// </summary>
[RequireComponent (typeof (AssetBundleManager))]
public class UIUnitTestAssetBundle : UIUnitTestBase
{
    private AssetBundleManager mLoader;
    /// <summary>
    /// Set right after Load; OnFinishLoaded subtracts it from the current real time.
    /// </summary>
    private float mStartExecuteTime;

    /// <summary>
    /// Keyed by resource name; the first object loaded under a name is kept.
    /// </summary>
    private Dictionary<string, Object> mResources = new Dictionary<string, Object>();

    public override void OnGUILayout()
    {
        GUILayoutOption[] start =
        {
            GUILayout.Width (200),
            GUILayout.Height(100),
        };
        GUILayout.BeginVertical("Box");
        GUILayout.Label("Load...");
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("AssetBundle All In One File", start))
        {
            // Clears earlier results, the manager's queue and Unity's bundle cache, so the timed
            // load does not reuse cached bundles.
            mResources.Clear();
            mLoader.Clear();
            Caching.CleanCache();

            // The host base is assigned before ServerDefine.AssetBundleHost is read to build the
            // URL.
            ServerDefine.AssetBundleHostBase = "http://assets.server.example:8001/";
            AssetBundleResourceParameters parameters = new AssetBundleResourceParameters();
            parameters.LoadParam.Url = ServerDefine.AssetBundleHost + "QuizL4.unity3d";
            parameters.LoadParam.Version = 0;
            parameters.LoadParam.Crc = 0;
            parameters.IsAutoLoad = false;
            mLoader.AddResource(parameters);

            mLoader.Load();

            mStartExecuteTime = Time.realtimeSinceStartup;
        }
        if (GUILayout.Button("AssetBundle Many Small File", start))
        {
            mResources.Clear();
            mLoader.Clear();
            Caching.CleanCache();

            // Every file in the ItemIcon folder, one level above the data folder, becomes its own
            // resource with a file URL.
            string[] filenames = Directory.GetFiles(Application.dataPath + "/../AssetBundle/ItemIcon");

            foreach (string fileName in filenames)
            {
                AssetBundleResourceParameters parameters = new AssetBundleResourceParameters();
                parameters.LoadParam.Url = "file:///" + fileName;
                mLoader.AddResource(parameters);
            }

            mLoader.Load();

            mStartExecuteTime = Time.realtimeSinceStartup;
        }
        // Unlike the other two buttons, this one leaves Unity's bundle cache in place.
        if (GUILayout.Button("Resource", start))
        {
            mResources.Clear();
            mLoader.Clear();

            // Maps the name "Child" to the type the manager should load it as.
            Dictionary<string, System.Type> requires = new Dictionary<string, System.Type>();
            requires.Add("Child", typeof(GameObject));
            AssetBundleResourceParameters parameters = new AssetBundleResourceParameters();
            parameters.LoadParam.Url = "Resource://Prefab.unity3d";
            parameters.LoadParam.Version = 0;
            parameters.LoadParam.Crc = 0;
            parameters.Requires = requires;
            mLoader.AddResource(parameters);

            mLoader.Load();

            mStartExecuteTime = Time.realtimeSinceStartup;
        }
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.BeginVertical("Box");
        GUILayout.Label("Load result...");
        // Progress is redrawn on every GUI pass, so it updates while loading runs.
        GUILayout.Label(mLoader.Progress().ToString());
        GUILayout.BeginHorizontal();
        // These controls appear only after a resource with the matching name has been collected.
        if (mResources.ContainsKey("Cube"))
        {
            if (GUILayout.Button("Clone Cube", start))
            {
                Object.Instantiate(mResources["Cube"]);
            }
        }
        if (mResources.ContainsKey("Cube1"))
        {
            if (GUILayout.Button("Clone Cube1", start))
            {
                Object.Instantiate(mResources["Cube1"]);
            }
        }
        if (mResources.ContainsKey("icons"))
        {
            // The "as" cast yields null if the object under "icons" is not a Texture2D.
            GUILayout.Box((mResources["icons"] as Texture2D), GUILayout.Width(100), GUILayout.Height(100));
        }
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }

    void Awake()
    {
        mLoader = GetComponent<AssetBundleManager>();
        mLoader.OnResourceLoaded += OnResourceLoaded;
        mLoader.OnFinishLoaded += OnFinishLoaded;
    }

    void OnResourceLoaded(string name, Object obj)
    {
        Debug.Log(string.Format("OnResourceLoaded : (name, obj) => ({0}, {1})", name, obj));
        // A later object with a name already in the map is only logged and is not stored.
        if (!mResources.ContainsKey(name))
        {
            Debug.Log(obj);
            mResources.Add(name, obj);
        }
    }

    void OnFinishLoaded()
    {
        // For example, a start of 10.0 and a finish at 12.5 log 2.5 seconds.
        var durationTime = Time.realtimeSinceStartup - mStartExecuteTime;
        Debug.Log(string.Format("Done Execute Time :{0}", durationTime));
    }
}
