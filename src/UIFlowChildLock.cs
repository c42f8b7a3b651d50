/*
 * Base for flows guarded by the child lock. At most one lock prefab exists per flow, and it calls
 * the method named fn on this object when passed. Closing the lock clears the reference so a later
 * GenUILock can open a new one.
 */
using UnityEngine;

public class UIFlowChildLock : MonoBehaviour
{
    private GameObject mUIChildLock;

    protected void GenUILock(string fn)
    {
        // While a lock is open, further calls are ignored, so the first fn passed is the one that
        // gets called.
        if (mUIChildLock == null)
        {
            mUIChildLock = Object.Instantiate(Resources.Load("ChildLock/ChildLock")) as GameObject;
            ChildLockControl control = mUIChildLock.GetComponent<ChildLockControl>();
            control.GameObjectSendName = gameObject;
            // The lock's close event is the only place the reference is cleared; without it,
            // IsHasUIChildLock would stay true.
            control.OnClose += OnUIChildLockClose;
            control.FunctionName = fn;
        }
    }

    private void OnUIChildLockClose()
    {
        mUIChildLock = null;
    }

    public bool IsHasUIChildLock()
    {
        return mUIChildLock != null;
    }

    public void Close()
    {
        if (IsHasUIChildLock())
        {
            mUIChildLock.GetComponent<ChildLockControl>().CloseBoard();
        }
    }
}
