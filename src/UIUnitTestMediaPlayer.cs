using System;
using UnityEngine;

public class UIUnitTestMediaPlayer : UIUnitTestBase
{
    private AndroidHttpMediaLoader loader;

    void Awake()
    {
        AndroidCommonSetup.SetMd5FileSystemPathBase(Application.persistentDataPath);
    }

	public override void OnGUILayout()
	{
        if (GUILayout.Button("Download Mp4", GUILayoutDefine.Options))
        {
            DownloadMp4();
        }

        if (GUILayout.Button("Play Mp4", GUILayoutDefine.Options))
        {
            PlayMp4();
        }

        if (GUILayout.Button("Download Mp3", GUILayoutDefine.Options))
        {
            DownloadMp3();
        }

        if (GUILayout.Button("Play Mp3", GUILayoutDefine.Options))
        {
            PlayMp3();
        }

        if (loader != null)
        {
            GUILayout.Label(string.Format("progress : {0}", loader.Progress()), GUILayoutDefine.Options);
        }
	}

    void PlayMp4()
    {
        AndroidVideoPlayer player = new AndroidVideoPlayer();
        # if UNITY_ANDROID && !UNITY_EDITOR
        player.SetGameObjectName(gameObject.name);
        player.SetFunctionName("OnReceiveVideoPlayerNotify");
        # endif
        player.SetVideo("s_1CL20001.mp4");
        player.AddVideoList("s_1CL20001.mp4");
        player.Open();
    }

    void OnReceiveVideoPlayerNotify()
    {
    }

    void DownloadMp4()
    {
        if (loader == null)
        {
            loader = AndroidHttpLoader<AndroidHttpMediaLoader, AndroidJavaObject>.Create();
            loader.BaseUrl("http://192.168.1.140/s_1CL20001.mp4");
            loader.SaveFileName("s_1CL20001.mp4");
            loader.FileResume();
            loader.Load();
            loader.OnLoadedFinish += (AndroidJavaObject obj) =>
            {
                Destroy(loader.gameObject);
                loader = null;
            };
            loader.OnExceptionHappen += (Exception obj) =>
            {
                Destroy(loader.gameObject);
                loader = null;
            };
        }
    }

    void PlayMp3()
    {
        AndroidVideoPlayer player = new AndroidVideoPlayer();
        # if UNITY_ANDROID && !UNITY_EDITOR
        player.SetGameObjectName(gameObject.name);
        player.SetFunctionName("OnReceiveVideoPlayerNotify");
        # endif
        player.SetVideo("a.mp3");
        player.AddVideoList("a.mp3");
        player.Open();
    }

    void DownloadMp3()
    {
        if (loader == null)
        {
            loader = AndroidHttpLoader<AndroidHttpMediaLoader, AndroidJavaObject>.Create();
            loader.BaseUrl("http://192.168.1.140/aaaa.mp3");
            loader.SaveFileName("a.mp3");
            loader.FileResume();
            loader.Load();
            loader.OnLoadedFinish += (AndroidJavaObject obj) =>
            {
                Destroy(loader.gameObject);
                loader = null;
            };
            loader.OnExceptionHappen += (Exception obj) =>
            {
                Destroy(loader.gameObject);
                loader = null;
            };
        }
    }
}
