/*
 * China Mobile builds: hands the billing plug-in the game server's addresses where it logs each billing
 * request and response.
 */
using UnityEngine;

public class ChinaMobile
{
    private static AndroidJavaClass setup = new AndroidJavaClass("com.QualeZa.UnityPlugin.ChinaMobile.Setup");

    public static void Initial()
    {
        setup.SetStatic<string>("requestLogUrl", ServerDefine.LogChinaMobileBillingRequest);
        setup.SetStatic<string>("responseLogUrl", ServerDefine.LogChinaMobileBillingResponse);
        setup.CallStatic("initial");
    }
}
