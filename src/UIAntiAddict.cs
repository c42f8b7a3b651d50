/*
 * Blocks play once the time limit is hit. The back key is disabled, and OK opens the child lock.
 * Only after the lock validates is the screen torn down, counting restarted and the back-key
 * handler removed.
 */
using UnityEngine;

public class UIAntiAddict : MonoBehaviour
{
	void Start ()
    {
        // A no-op handler on the back-key stack makes Escape do nothing while this screen is up.
        UIBackKey.Push(Nothing);
	}

    private void Nothing()
    {
        Debug.Log("UIAntiAddict Nothing");
    }

    private void OnOkClick()
    {
        GameObject childlock = Object.Instantiate(Resources.Load("ChildLock/ChildLock")) as GameObject;
        ChildLockControl control = childlock.GetComponent<ChildLockControl>();
        // ChildLockControl calls this method by name on this object once the lock is passed.
        control.FunctionName = "AfterValidChildLock";
        control.GameObjectSendName = gameObject;
    }

    private void AfterValidChildLock()
    {
        Destroy(NGUITools.GetRoot(gameObject));
        AntiAddict.Begin();
        UIBackKey.Pop();
    }
}
