/*
 * Base of the loaders: Create makes one on its own object, kept across scene loads, and Load runs the
 * subclass's LoadAsync, whose last value of type TResult is the result; it answers no sooner than the next
 * frame. A result kept in the memory cache under Setup.Url answers without a request when
 * Setup.IsUsedMemoryCache is set. While loading, the loading UI added
 * by AddLoading shows; an exception goes to OnExceptionHappen and to the handler added by
 * AddExceptionHandler, which may load again. The object is destroyed once the result is handed on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class IWwwLoaderBase<TDerived, TResult> : MonoBehaviour
    where TDerived : IWwwLoaderBase<TDerived, TResult>
{
    public WwwLoaderSetup Setup = new WwwLoaderSetup();
    public event Action<TResult> OnLoadedFinish;
    public event Action<Exception> OnExceptionHappen;

    private UIWwwLoading mLoading;
    private UIWwwLoaderManualRetry mExceptionHandler;

    public static TDerived Create()
    {
        GameObject go = new GameObject(typeof(TDerived).Name);
        DontDestroyOnLoad(go);
        return go.AddComponent<TDerived>();
    }

    public void AddLoading<T>(string message = null) where T : UIWwwLoading
    {
        mLoading = UIAlert.AddUILoading<T>();
        mLoading.Message = message;
    }

    public void AddExceptionHandler<T>() where T : UIWwwLoaderManualRetry
    {
        mExceptionHandler = gameObject.AddComponent<T>();
    }

    public void Load()
    {
        StartCoroutine(Run());
    }

    protected abstract IEnumerator LoadAsync();

    /// <summary>
    /// A WWW for Setup: a form post when Setup.Post has fields, else a get, with Setup.Headers.
    /// </summary>
    protected WWW CreateWWW()
    {
        if (Setup.Post.Count == 0)
        {
            return new WWW(Setup.Url, null, Setup.Headers.Count == 0 ? null : Setup.Headers);
        }
        WWWForm form = new WWWForm();
        foreach (var p in Setup.Post)
        {
            form.AddField(p.Key, p.Value == null ? string.Empty : p.Value.ToString());
        }
        Dictionary<string, string> headers = form.headers;
        foreach (var h in Setup.Headers)
        {
            headers[h.Key] = h.Value;
        }
        return new WWW(Setup.Url, form.data, headers);
    }

    private IEnumerator Run()
    {
        yield return null;
        TResult result = Setup.IsUsedMemoryCache ? WwwLoaderMemoryCache<TResult>.Get(Setup.Url) : default(TResult);
        if (result == null)
        {
            if (mLoading != null)
            {
                mLoading.Show();
            }
            Exception error = null;
            IEnumerator routine = LoadAsync();
            while (true)
            {
                try
                {
                    if (!routine.MoveNext())
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    error = e;
                    break;
                }
                if (routine.Current is TResult)
                {
                    result = (TResult)routine.Current;
                }
                else
                {
                    yield return routine.Current;
                }
            }
            if (mLoading != null)
            {
                mLoading.Hide();
            }
            if (error != null)
            {
                Debug.LogException(error);
                if (OnExceptionHappen != null)
                {
                    OnExceptionHappen(error);
                }
                if (mExceptionHandler != null)
                {
                    mExceptionHandler.Show(error, Load);
                }
                else
                {
                    Finish();
                }
                yield break;
            }
            if (Setup.IsUsedMemoryCache)
            {
                WwwLoaderMemoryCache<TResult>.Set(Setup.Url, result);
            }
        }
        if (OnLoadedFinish != null)
        {
            OnLoadedFinish(result);
        }
        Finish();
    }

    private void Finish()
    {
        if (mLoading != null)
        {
            Destroy(mLoading.gameObject);
        }
        Destroy(gameObject);
    }
}
