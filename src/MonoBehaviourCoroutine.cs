/*
 * Runs a coroutine so that its result or exception can be read afterwards. The caller yields the
 * returned wrapper's coroutine field, then reads Value, which rethrows any exception the inner
 * routine raised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coroutine<T>
{
    Exception mException = null;
    T mResult = default(T);
    public Coroutine coroutine;

    public T Value
    {
        get
        {
            if (mException != null)
            { throw mException; }
            return mResult;
        }
    }

    public IEnumerator InternalRoutine(IEnumerator coroutine)
    {
		while (true)
		{
			// MoveNext sits inside the try while the yield stays outside it, because C# forbids
			// yield return inside a try that has a catch.
			try
			{
				if (!coroutine.MoveNext())
				{ break; }
			}
			catch (Exception e)
			{
				mException = e;
				break;
			}
			object yielded = coroutine.Current;
            // 'as' doesn't work?
            if (yielded != null && yielded.GetType() == typeof(T))
            { mResult = (T)yielded; yield break; }
			yield return coroutine.Current;
		}
    }
}

public class MonoBehaviourCoroutine : MonoBehaviour
{

    public Coroutine<T> StartCoroutine<T>(IEnumerator coroutine)
    {
        var c = new Coroutine<T>();
        c.coroutine = StartCoroutine(c.InternalRoutine(coroutine));
        return c;
    }
}
