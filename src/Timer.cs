/*
 * Drives one-shot and repeating callbacks by real time since startup. Each Timer registers itself
 * in TimerManager's static map under a unique id when constructed. Every frame the manager calls
 * Update on each valid timer; a timer that is due runs its callback and then reschedules itself
 * with Reset. A one-shot timer, or a disposed one, has a NaN timeout and is removed on a later
 * frame. A TimerManager component must be active in the scene for any timer to fire.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;

public class TimerManager : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every manager and outlives scene changes.
    /// </summary>
    static readonly Dictionary<int, Timer> timers = new Dictionary<int, Timer>();

    public static bool AddTimer(Timer timer)
    {
        if (timers.ContainsKey(timer.id))
            return false;

        timers.Add(timer.id, timer);
        return true;
    }

    void Awake()
    {
        // The manager survives scene loads, so timers keep firing.
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        // Loops over a copy of the keys, because the loop writes into the map.
        foreach (var id in new System.Collections.Generic.List<int>(timers.Keys))
        {
            var timer = timers[id];
            if (timer != null)
            {
                timers[id] = null;
                timer.Dispose();
            }
        }
        timers.Clear();
    }

    void Update()
    {
        // Both lists are filled before anything runs, so callbacks that create or dispose timers
        // never change the map while it is being enumerated.
        var fire = new System.Collections.Generic.List<int>();
        var actions = new System.Collections.Generic.List<System.Action>();
        foreach (var timer in timers.Values)
        {
            if (timer.isValid)
            {
                // The timer's own Update checks whether it is due; being valid only means it is
                // not finished.
                actions.Add(timer.Update);
            }
            else
            {
                fire.Add(timer.id);
            }
        }

        foreach (var action in actions)
        {
            action();
        }

        foreach (var id in fire)
        {
            var timer = timers[id];
            if (timer != null)
            {
                timers[id] = null;
                timer.Dispose();
            }
            // Only timers that were already invalid when this frame began are removed, so a timer
            // disposed inside a callback goes on the next frame.
            timers.Remove(id);
        }
    }
}

[Serializable]
public class Timer : System.IDisposable
{
    [UnityEngine.SerializeField]
    float start;

    [UnityEngine.SerializeField]
    float period;

    /// <summary>
    /// The constructors increment this id until AddTimer accepts it, so ids are unique among
    /// registered timers.
    /// </summary>
    public readonly int id = Random.Range(
        0, int.MaxValue);

    public System.Action onTimer;

    float timeout;

    /// <summary>
    /// Creates a one-shot timer. Its NaN period makes Reset end it after one firing, and a negative
    /// start registers nothing. Example: start 2 at real time 10 fires on the first frame at or
    /// after 12.
    /// </summary>
    public Timer(float start, System.Action onTimer)
    {
        // impossible timer
        if (start < 0) return;

        while (!TimerManager.AddTimer(this))
            ++this.id;
        this.start = start;
        period = float.NaN;
        timeout = Time.realtimeSinceStartup + start;
        this.onTimer = onTimer;
    }

    /// <summary>
    /// Creates a timer that fires after start and then every period, measured from the frame it
    /// actually fired on. A NaN period makes it one-shot.
    /// </summary>
    public Timer(float start, float period, System.Action onTimer)
    {
        // impossible timer
        if (!float.IsNaN(period) && period < 0) return;

        while (!TimerManager.AddTimer(this))
            ++this.id;
        this.start = start;
        this.period = period;
        timeout = Time.realtimeSinceStartup + start;
        this.onTimer = onTimer;
    }

    public float Period
    {
        set
        {
            // Moves the pending timeout by the change in period. Example: period 2 and timeout 20,
            // then set to 3, gives timeout 21. Has no effect on one-shot or disposed timers.
            if (!float.IsNaN(period) && !float.IsNaN(timeout))
            {
                timeout += value - period;
                period = value;
            }
        }

        get
        {
            return period;
        }
    }

    public bool isValid
    {
        get { return !float.IsNaN(timeout); }
    }

    public void Update()
    {
        // Uses the implicit bool conversion, so the callback runs only once the timeout is
        // reached.
        if (this && onTimer != null)
        {
            // An exception is logged and does not stop the reset or the other timers.
            try
            {
                onTimer();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }

            Reset();
        }
    }

    public void Dispose()
    {
        // Makes the timer invalid, so the manager drops it.
        timeout = period = float.NaN;
    }

    public void Reset()
    {
        timeout = float.IsNaN(period) ? float.NaN :
            Time.realtimeSinceStartup + period;
    }

    public static implicit operator bool(Timer timer)
    {
        // True only for a live timer whose timeout has been reached.
        return timer != null
            && !float.IsNaN(timer.timeout)
            && Time.realtimeSinceStartup >= timer.timeout;
    }
}
