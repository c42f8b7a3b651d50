/*
 * After startCounting, waits 1.7 seconds. If OnReceiveAssetBundleLoadedNotify has not fired by
 * then, it sends ControlFirstTimeLabel(true) to the object named loadingbar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestFirstDownLoad : MonoBehaviour
{
    bool isAssetBundleLoaded = false;

    public void OnReceiveAssetBundleLoadedNotify()
    {
        isAssetBundleLoaded = true;
    }

    public void startCounting()
    {
        StartCoroutine(waitcacheorwww());
    }

    IEnumerator waitcacheorwww()
    {
        yield return new WaitForSeconds(1.7f);
        if (!isAssetBundleLoaded)
        {
            GameObject.Find("loadingbar").SendMessage("ControlFirstTimeLabel", true);
        }
    }
}
