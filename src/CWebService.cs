/*
 * Game server requests with the JSON body of the lobby's calls: RequestWithConnectUI posts it (form field
 * json) to GameServerHost + action while CUIManager's connect UI shows, and hands the answer to the
 * callback. A failed request either offers CUIManager's reconnect box, whose closing asks again
 * (isReconnect), or reaches the callback as an error.
 */
using System;
using UnityEngine;

namespace WebService
{
    public class CWebService
    {
        public static void RequestWithConnectUI(string action, string postJson, bool isReconnect, Action<CWebServiceResult> callback)
        {
            GameObject connect = Daemon<CUIManager>.Instance.UIConnect();
            WwwTextLoader loader = WwwTextLoader.Create();
            loader.Setup.BaseUrl = ServerDefine.GameServerHost + action;
            loader.Setup.Post.Add("json", postJson);
            loader.OnLoadedFinish += (string text) =>
            {
                UnityEngine.Object.Destroy(connect);
                CWebServiceResult result = new CWebServiceResult();
                result.jsonValue = new CJsonValue(text);
                callback(result);
            };
            loader.OnExceptionHappen += (Exception e) =>
            {
                UnityEngine.Object.Destroy(connect);
                if (isReconnect)
                {
                    Daemon<CUIManager>.Instance.UIReconnect(() => RequestWithConnectUI(action, postJson, isReconnect, callback));
                    return;
                }
                CWebServiceResult result = new CWebServiceResult();
                result.IsError = true;
                callback(result);
            };
            loader.Load();
        }
    }
}
