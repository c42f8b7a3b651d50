// The developer screens: the dev overlay and the unit-test scene's panels, pressed by their GUI captions.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class DevTests
    {
        /// <summary>
        /// Starts on Opening; after 6 seconds the scene is AppInitial, and tapping Dev brings up
        /// the overlay, which is read two seconds later.
        /// </summary>
        [Fact]
        public void TheDevOverlayShowsFpsMemoryVersionAndPingAcrossScenes()
        {
            using (var play = new Play("Opening"))
            {
                play.Do("wait 6", "tap Dev", "wait 2");
                Assert.Equal("AppInitial", play.Scene);
                Assert.Equal("FPS :30", play.Label("UIDebug/FPS"));
                Assert.StartsWith("Memory (mono, unity) => (", play.Label("UIDebug/Memory"));
                Assert.Equal("1.0", play.Label("UIDebug/Version"));
                Assert.Matches(@"^Ping : \d+$", play.Label("UIDebug/Ping"));
                // Each ping is logged as a bare "GET /", so at least two mean it repeats rather
                // than firing once.
                Assert.True(play.Requests.Count(r => r == "GET /") >= 2);
                // The server base is moved to a local port before the label is overwritten. After
                // 17 seconds of waits the label still reads "before", which shows that a ping to
                // that address leaves the label unchanged.
                play.Set("UnityEngine.Hosting.Engine", "ServerBase", "http://127.0.0.1:9/");
                play.Do("wait 6");
                var ping = play.Component("UIDebug/Ping", "UILabel");
                // The label's text property is written by reflection, giving a known value that
                // any update would replace.
                ping.GetType().GetProperty("text").SetValue(ping, "before");
                play.Do("wait 11");
                Assert.Equal("before", play.Label("UIDebug/Ping"));
            }
        }

        [Fact]
        public void AnotherBuildHidesTheDevOverlay()
        {
            using (var play = new Play("InitialTest"))
            {
                // Setting the store source to MI stands for a different build; after reloading
                // Opening the page shows but the overlay doesn't.
                play.Set("ReleaseStore", "_source", "MI");
                play.Call("UnityEngine.Application", "LoadLevel", "Opening");
                play.Do("wait 0.03");
                Assert.Equal("Opening", play.Scene);
                Assert.True(play.Has("UIOpening"));
                Assert.False(play.Has("UIDebug"));
            }
        }

        /// <summary>
        /// Returns only the last "[gui]" line printed, or "" when there is none, so each assertion
        /// sees the most recent GUI frame and not earlier ones.
        /// </summary>
        static string Gui(string said) { return said.Split('\n').LastOrDefault(l => l.StartsWith("[gui]")) ?? ""; }

        [Fact]
        public void ThePanelButtonsShowAndHideThePanelsAndTheLoadersLoad()
        {
            using (var play = new Play("UnitTest"))
            {
                // On entry the GUI lists each panel's caption as a button, joined by " | ".
                Assert.Contains("[UIUnitTestWWW] | [UIUnitTestAndroidHttpLoader]", Gui(play.Output));
                // Tapping a panel caption shows that panel's buttons, and tapping it again hides
                // them, which is what the check further down relies on.
                Assert.Contains("[WwwTexture]", Gui(play.Do("tap UIUnitTestWWW")));
                play.Do("tap WwwTexture");
                // Both children's entries must show the <1007_l> image once the texture has
                // loaded.
                Assert.Contains("Girl <1007_l>\n  Boy <1007_l>", play.Do("show"));
                Assert.DoesNotContain("[WwwTexture]", Gui(play.Do("tap UIUnitTestWWW")));
                play.Do("tap UIUnitTestAndroidHttpLoader", "tap QueryChildList");
                Assert.Contains("POST /appwebview/home uid=39", play.Requests);
                // Each caption pair closes the open panel and opens the next, so only one panel's
                // buttons are on screen at a time.
                play.Do("tap UIUnitTestAndroidHttpLoader", "tap UIUnitTestAssetBundle", "tap Resource");
                Assert.Contains("OnResourceLoaded : (name, obj) => (Child, Child (GameObject))", play.Output);
                Assert.Contains("[Clone Cube] | [Clone Cube1] | <icons>", Gui(play.Do("tap AssetBundle Many Small File")));
                play.Do("tap UIUnitTestAssetBundle", "tap UIUnitTestMediaPlayer");
                // Playing before the download fails with "no such file"; after the download and a
                // three-second wait the same tap plays it. The "\n" makes sure the line isn't the
                // failure line.
                Assert.Contains("[movie] s_1CL20001.mp4: no such file", play.Do("tap Play Mp4"));
                play.Do("tap Download Mp4", "wait 3");
                Assert.Contains("[movie] s_1CL20001.mp4\n", play.Do("tap Play Mp4"));
            }
        }

        [Fact]
        public void TheDevicePanelsReachTheirClasses()
        {
            using (var play = new Play("UnitTest"))
            {
                play.Do("tap UIUnitTestMessageBox", "tap Open");
                // The message box shows one button captioned ABA; tapping it closes the box before
                // the child lock is opened.
                Assert.Equal("ABA", play.Label("UIMessageBoxButton(Clone)/Label"));
                play.Do("tap ABA", "tap ChildLock");
                Assert.Matches(@"\d × \d = \?", play.Label("ChildLock(Clone)/Question"));
                play.Do("tap X", "tap UIUnitTestMessageBox", "tap UIUnitTestScreen");
                Assert.Contains("Screen result... | Portrait | Portrait | 1280 | 720", Gui(play.Do("tap Portrait")));
                // The login link is fed to the page opened by Login Url, which must store uid
                // 10001 and close the web view.
                play.Do("tap UIUnitTestScreen", "tap UIUnitTestWebView", "tap Login Url", "web uniwebview://LoginSuccess?uid=10001&AccessToken=token-10001&IsInTrial=0");
                Assert.Equal("10001", play.Pref("uid"));
                Assert.Contains("[web] closed", play.Output);
                play.Do("tap UIUnitTestWebView", "tap UIUnitTestAppFilter");
                Assert.Contains("[appfilter] child lock on", play.Do("tap Lock"));
                play.Do("tap UIUnitTestAppFilter", "tap UIUnitBDBinding");
                Assert.Contains("[push] binding to", play.Do("tap Start"));
                play.Do("tap UIUnitBDBinding", "tap UIUnitTestCamerist");
                Assert.Contains("[photo] album picture for the community", play.Do("tap Open Album"));
            }
        }
    }
}
