/*
 * Flow exposes a completion flag that subclasses set through mIsComplete. JoinFlow polls every
 * listed Flow each frame and, once all report complete, raises OnJoin and destroys its own
 * GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 流程
/// </summary>
public class Flow : MonoBehaviour 
{
    protected bool mIsComplete;

    public bool IsComplete { get { return mIsComplete; } }
}

/// <summary>
/// 集體流程
/// </summary>
public class JoinFlow : MonoBehaviour
{
    public List<Flow> Flows = new List<Flow>();

    /// <summary>
    /// 當執行完畢
    /// </summary>
    public event System.Action OnJoin;

    void Update()
    {
        DetermineComplete();
    }

    void DetermineComplete()
    {
        // An empty Flows list passes at once, so OnJoin fires on the first Update.
        foreach (Flow flow in Flows)
        {
            if (!flow.IsComplete)
            {
                return;
            }
        }

        if (OnJoin != null)
        {
            OnJoin();
        }

        Destroy(this.gameObject);
    }
}
