using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestFirstDownLoad : MonoBehaviour
{
    bool flag = false;

    public void OnReceiveAssetBundleLoadedNotify()
    {
        flag = true;
    }

    public void startCounting()
    {
        StartCoroutine(waitcacheorwww());
    }

    IEnumerator waitcacheorwww()
    {
        yield return new WaitForSeconds(1.7f);
        if (!flag)
        {
            GameObject.Find("loadingbar").SendMessage("ControlFirstTimeLabel", true);
        }
    }
}
