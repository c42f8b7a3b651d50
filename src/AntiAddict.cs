/*
 * Counts seconds of play per child and, once a child's total reaches the parent-set limit, shows
 * the anti-addiction screen. Begin creates one hidden instance that survives scene loads, and a
 * one-second coroutine chain calls AfterOneSecond. Each tick adds a second for the id stored under
 * "cid" in PlayerPrefs, then schedules the next tick unless the limit is reached. Pause stops
 * counting but keeps the chain running. Begin either resumes from a pause or, once the screen has
 * ended the chain, starts a new countdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AntiAddict : MonoBehaviour
{
    private static AntiAddict mInst = null;
    public static void Begin()
    {
        // The first call creates the instance and starts counting; later calls must not start a
        // second tick chain.
        if (mInst == null)
        {
            GameObject obj = new GameObject("AntiAddict");
            mInst = obj.AddComponent<AntiAddict>();
            DontDestroyOnLoad(obj);
            mInst.CountDown();
        }
        else
        {
            // While paused the tick chain is still running, so clearing the flag is enough to
            // resume counting.
            if (mInst.mIsPause) 
            {
                mInst.mIsPause = false;
            }
            else if (mInst.mIsInCountDown){ }
            else
            {
                // Reached only after ShowUIAntiAddict ended the previous chain, so a new countdown
                // is started.
                mInst.CountDown();
            }
        }
    }

    public static void Pause()
    {
        if (mInst != null)
        {
            mInst.mIsPause = true;
        }
    }

    private bool mIsInCountDown;
    private bool mIsPause;
    private Dictionary<string, int> mSumTime = new Dictionary<string, int>();

    private IEnumerator WaitOneSecond()
    {
        yield return new WaitForSeconds(1);
        AfterOneSecond();
    }

    private void AfterOneSecond()
    {
        if (mIsPause) 
        {
            // Paused ticks keep rescheduling themselves without adding time, which is why resuming
            // needs no new coroutine.
            StartCoroutine(WaitOneSecond());
            return;
        }

        // Time is tracked per child id, so switching the child stored under "cid" switches to that
        // child's running total.
        string cid = PlayerPrefs.GetString("cid");

        if (mSumTime.ContainsKey(cid))
        {
            mSumTime[cid] ++;
        }
        else
        {
            mSumTime[cid] = 1;
        }

        // The limit is multiplied by 60 so it can be compared with the per-second count: a limit
        // of 30 allows 1800 ticks.
        int limit = System.Convert.ToInt32(ParentSetting.LimitTime()) * 60;
        if (mSumTime[cid] >= limit)
        {
            // The total is reset, and no next tick is scheduled, so the chain stops here until
            // Begin is called again.
            mSumTime[cid] = 0;
            ShowUIAntiAddict();
        }
        else
        {
            StartCoroutine(WaitOneSecond());
        }
    }

    private void CountDown()
    {
        mIsInCountDown = true;
        StartCoroutine(WaitOneSecond());
    }

    private void ShowUIAntiAddict()
    {
        mIsInCountDown = false;
        Object.Instantiate(Resources.Load("AssetBundle/Prefab/UIAntiAddict"));
    }
}
