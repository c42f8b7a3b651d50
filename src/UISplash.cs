/*
 * Hides the splash object at once when the release store does not use a splash, otherwise after
 * StayTime seconds.
 */
using System.Collections;
using UnityEngine;

public class UISplash : MonoBehaviour
{
    /// <summary>
    /// Static, so every splash shares one duration, and a change takes effect on the next Start.
    /// </summary>
    public static float StayTime = 1.7f;

    /// <summary>
    /// Start runs as a coroutine so it can wait before hiding the object.
    /// </summary>
    private IEnumerator Start()
    {
        if (!ReleaseStore.IsUseSplash())
        {
            gameObject.SetActive(false);
        }
        else
        {
            yield return new WaitForSeconds(StayTime);
            gameObject.SetActive(false);
        }
    }
}
