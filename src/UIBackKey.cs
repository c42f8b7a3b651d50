/*
 * Keeps a stack of back-key handlers in a lazily created singleton. On Escape only the top handler
 * runs, so each screen that calls Push must call Pop when it closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIBackKey : MonoBehaviour
{
    private static UIBackKey mInst = null;
    public static void Push(System.Action action)
    {
        if (mInst == null)
        {
            GameObject obj = new GameObject("UIBackKey");
            mInst = obj.AddComponent<UIBackKey>();
        }
        // Pushing creates the holder object on first use.
        mInst.mStack.Push(action);
    }

    public static void Pop()
    {
        if (mInst != null)
        {
            mInst.mStack.Pop();
        }
    }

    private Stack<System.Action> mStack = new Stack<System.Action>();

    void OnDestroy()
    {
        // Clearing and nulling the static lets the next Push build a fresh instance.
        mInst.mStack.Clear();
        mInst = null;
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && mStack.Count != 0)
        {
            // Peek, not Pop: the handler stays active until its owner calls Pop, so Escape can
            // fire it repeatedly.
            mStack.Peek()();
        }
    }
}
