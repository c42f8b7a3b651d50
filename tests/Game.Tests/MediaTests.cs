// Songs and stories (download, pause, resume, play, play all, redownload, wifi only), the lobby background
// photo and the lobby music while a video plays.
using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Drives the lobby's song and story items with tap and wait commands. It then checks the files
    /// in the session's data folder, the requests the server logged and the lines the host printed.
    /// A finished download is named s_&lt;uid&gt;_&lt;ItemID&gt;.mp4, here with uid 10001, and an
    /// unfinished one has .part appended. Playback shows as a "[movie]" line naming the file. The
    /// parental settings used here (wifi only and the child lock) are set through ParentSetting or
    /// unlocked with AccountTests.Unlock.
    /// </summary>
    public class MediaTests
    {
        [Fact]
        public void ASongDownloadsPausesResumesAndThenPlays()
        {
            using (var play = LobbyTests.Lobby())
            {
                var said = play.Do("tap 997_S001");
                // The text after the last "Loadingtext: " is read up to '%'. For example,
                // "Loadingtext: 40%" gives 40, which means a download still under way.
                int percent = int.Parse(said.Split("Loadingtext: ").Last().Split('%')[0]);
                Assert.InRange(percent, 25, 75);
                // A second tap pauses the download, and the finished file does not exist yet.
                play.Do("tap 997_S001");
                Assert.True(play.Has("997_S001/LoadingObject/DownloadPause"));
                Assert.False(File.Exists(Path.Combine(play.Data, "s_10001_S001.mp4")));
                // A third tap resumes the download to the full 65536 bytes.
                play.Do("tap 997_S001");
                Assert.Equal(65536, new FileInfo(Path.Combine(play.Data, "s_10001_S001.mp4")).Length);
                // The new count drops from 2 to 1 only when the song is played, not when it is
                // downloaded.
                Assert.Equal("2", play.Label("TabSongsMenu/NewNumber/Label"));
                Assert.Contains("[movie] s_10001_S001.mp4", play.Do("tap 997_S001"));
                Assert.Equal("1", play.Label("TabSongsMenu/NewNumber/Label"));
            }
        }

        [Fact]
        public void ADownloadResumesFromWhatItHad()
        {
            using (var play = LobbyTests.Lobby())
            {
                // Two taps start the download and then pause it, leaving a partial file.
                play.Do("tap 996_S002", "tap 996_S002");
                long had = new FileInfo(Path.Combine(play.Data, "s_10001_S002.mp4.part")).Length;
                // The partial file holds at least 1 KiB but less than the full 65536 bytes.
                Assert.InRange(had, 1024, 65535);
                play.Do("tap 996_S002");
                // The count includes the GET requests made both before and after the pause.
                Assert.Equal(64, play.Requests.Count(r => r.StartsWith("GET /cdn/app/movie/s_S002.mp4")));
            }
        }

        [Fact]
        public void PlayAllPlaysTheDownloadedInOrderAndNothingWithoutAny()
        {
            using (var play = LobbyTests.Lobby())
            {
                // Both songs are downloaded, with two seconds given to each.
                play.Do("tap 997_S001", "wait 2", "tap 996_S002", "wait 2");
                var said = play.Do("tap SongsMenu/List/0_PlayAll");
                Assert.Contains("[movie] s_10001_S001.mp4", said);
                // Play all plays the downloaded songs in grid order, S001 before S002.
                Assert.True(said.IndexOf("[movie] s_10001_S001.mp4") < said.IndexOf("[movie] s_10001_S002.mp4"));
                // No story has been downloaded, so play all plays nothing and prints no exception.
                said = play.Do("tap StoriesMenu/List/0_PlayAll");
                Assert.DoesNotContain("[movie]", said);
                Assert.DoesNotContain("[exception]", said);
            }
        }

        [Fact]
        public void ADeletedStoryIsDownloadedAgainBehindTheChildLock()
        {
            using (var play = LobbyTests.Lobby())
            {
                // T004 starts out marked Deleted in the stories grid.
                Assert.True(play.Has("996_T004/Deleted"));
                play.Do("tap Recharge");
                AccountTests.Unlock(play);
                // The recharge page is opened behind the child lock and its VIP-finish callback is
                // fed before the deleted story is tapped.
                play.Do("web uniwebview://OnReceiveVIPFinishNotify?star=0");
                play.Do("tap 丑小鸭");
                Assert.Contains("这个内容已删除，要重新下载吗？", play.Output);
                // Agreeing to download again also requires the child lock. The server is then
                // asked to remove T004 from the deleted list, the mark goes, and the file is there
                // three seconds later.
                play.Do("tap 确定");
                AccountTests.Unlock(play);
                Assert.Contains(play.Requests, r => r.StartsWith("POST /lobby/RemoveDeletedList") && r.Contains("T004"));
                Assert.True(play.Has("StoriesMenu/List/996_T004"));
                Assert.False(play.Has("996_T004/Deleted"));
                play.Do("wait 3");
                Assert.True(File.Exists(Path.Combine(play.Data, "s_10001_T004.mp4")));
            }
        }

        [Fact]
        public void OnThreeGWithWifiOnlyATapOnlyShowsTheToast()
        {
            using (var play = LobbyTests.Lobby())
            {
                play.Call("ParentSetting", "Set", "{\"WifiOnly\":\"1\"}");
                // The network detector's connection field is set to 3g directly.
                play.Set("com.QualeZa.UnityPlugin.Main.NetworkDetector", "connection", "3g");
                play.Do("tap 997_S001");
                // With wifi-only set and a 3g connection, the tap shows the toast and no movie
                // request is sent.
                Assert.Contains("Label: 家长设置了只在WiFi下下载", play.Output);
                Assert.DoesNotContain(play.Requests, r => r.Contains("/app/movie/"));
            }
        }

        [Fact]
        public void ThePictureBoxChangesTheLobbyBackground()
        {
            using (var play = LobbyTests.Lobby())
            {
                // The default background is 1x1. The album and camera choices both give a 1280x720
                // picture, and the picker closes after a choice.
                Assert.Contains("Background <1x1>", play.Do("show"));
                play.Do("tap Photo", "tap Album");
                Assert.Contains("[photo] album picture for the background", play.Output);
                Assert.Contains("Background <1280x720>", play.Do("show"));
                Assert.False(play.Has("UISelectPicture(Clone)"));
                play.Do("tap Photo", "tap Default");
                Assert.Contains("Background <1x1>", play.Do("show"));
                play.Do("tap Photo", "tap Camera");
                Assert.Contains("Background <1280x720>", play.Do("show"));
            }
        }

        /// <summary>Playing a song (as a tap on it does) forces the lobby music off until the player reports the video played.</summary>
        [Fact]
        public void TheLobbyMusicIsForcedOffWhileAVideoPlays()
        {
            using (var play = LobbyTests.Lobby())
            {
                // The song is downloaded first so that Play has a file to play.
                play.Do("tap 997_S001", "wait 2");
                play.Call("MovieManager", "Play", "S001");
                // Right after Play the lobby music is forced off, and one second later it is back
                // on.
                Assert.True((bool)play.Get("BackgroundMusicController", "IsLobbyOff"));
                play.Do("wait 1");
                Assert.False((bool)play.Get("BackgroundMusicController", "IsLobbyOff"));
            }
        }

        [Fact]
        public void TheAddButtonsLeadToTheStore()
        {
            using (var play = LobbyTests.Lobby())
            {
                play.Do("tap SongsMenu/List/1_Add");
                var bar = play.Component("Lobby/ScrollBar", "UIScrollBar");
                // The Add button scrolls the lobby's scroll bar to its end value of 1.
                Assert.Equal(1f, bar.GetType().GetProperty("scrollValue").GetValue(bar));
            }
        }
    }
}
