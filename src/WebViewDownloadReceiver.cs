/*
 * Takes the web page's download-and-play message (OnReceiveDownloadNotify, with itemId, url and type
 * song or story): plays the video when it is on the device, else downloads it and plays it then, once
 * however often the message comes while the download is under way.
 */
using UnityEngine;

public class WebViewDownloadReceiver : MonoBehaviour
{
    void OnReceiveDownloadNotify(UniWebViewMessage message)
    {
        string itemId = message.args["itemId"];
        string url = message.args["url"];
        if (message.args.ContainsKey("type") && message.args["type"] == "story")
        {
            MovieManager.SetSingleStory(itemId, url);
        }
        else
        {
            MovieManager.SetSingleSong(itemId, url);
        }

        if (MediaUtility.IsFileExist(url))
        {
            MovieManager.Play(itemId);
            return;
        }
        if (MediaLoaderStorage.GetLoader(itemId) != null)
        {
            return;
        }
        AndroidHttpMediaLoader loader = MediaLoaderStorage.CreateLoader(itemId, url);
        loader.OnLoadedFinish += (AndroidJavaObject obj) => MovieManager.Play(itemId);
        loader.Load();
    }
}
