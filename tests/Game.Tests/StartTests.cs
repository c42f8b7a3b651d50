// The start: opening, server choice, version check, loading, tutorial and the login page.
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        /// <summary>
        /// With no arguments Play starts from the opening movie and the server list, with no
        /// tutorial-read pref set, so tapping a server ends on the tutorial.
        /// </summary>
        [Fact]
        public void ServerChoiceChecksTheVersionThenLoadsAndOpensTheTutorial()
        {
            using (var play = new Play())
            {
                Assert.Contains("[movie] startmovie.mp4", play.Output);
                Assert.True(play.Has("UISelectServer(Clone)/Dev"));
                // said is the text Do returns for this tap; the loading label reaching 100% is
                // checked there, while requests and other output are checked on play.
                var said = play.Do("tap Dev");
                Assert.Contains("POST /ajax/AppVersionCheck version=1&platform=Dev", play.Requests);
                Assert.Contains(play.Requests, r => r.StartsWith("GET /Android/ItemIcon.unity3d"));
                Assert.Contains("[label] AppInitial/InitLoading(Clone)/Percent: 100%", said);
                Assert.Equal("AppInitial", play.Scene);
                Assert.True(play.Has("UITecth(Clone)"));
                // While the tutorial is on screen no login page has been requested yet, which is
                // the counterpart of the next test.
                Assert.DoesNotContain(play.Requests, r => r.Contains("appwebview/start"));
            }
        }

        [Fact]
        public void ATutorialReadBeforeOpensTheLoginPage()
        {
            // The trailing name and value preset the tutorial-read pref to 1, so tapping a server
            // skips the tutorial and requests the login page at once.
            using (var play = new Play("Opening", null, "UITeach_Readed", 1))
            {
                play.Do("tap QA");
                Assert.Contains("GET /appwebview/start?client_uid=0000-stand-in-device&platform=Dev", play.Requests);
                Assert.False(play.Has("UITecth(Clone)"));
            }
        }

        [Fact]
        public void ANewerVersionOffersIgnoreAndDownload()
        {
            // The delegate edits the version-check data; raising version to 2, above the client's
            // version=1 seen in the request, makes the update box appear.
            using (var play = new Play("Opening", d => d["version"] = 2))
            {
                play.Do("tap Dev");
                // The scene stays Opening while the update box is shown, and only ignoring it
                // moves on to AppInitial.
                Assert.Equal("Opening", play.Scene);
                Assert.Contains("发现新版本，请下载更新。\n新版本修正了一些问题。", play.Output);
                Assert.True(play.Has("下载"));
                play.Do("tap 忽略");
                Assert.Equal("AppInitial", play.Scene);
            }
        }

        [Fact]
        public void AnEnforcedVersionOnlyDownloadsAndGoesOnWhenThePageCloses()
        {
            // With versionEnforced set there is no ignore button, and escape does not leave the
            // scene; only the web page's close link moves on to AppInitial.
            using (var play = new Play("Opening", d => { d["version"] = 2; d["versionEnforced"] = true; }))
            {
                play.Do("tap Demo");
                Assert.False(play.Has("忽略"));
                play.Do("tap 下载");
                Assert.Contains("GET /appwebview/appUpdatePage?version=1&display=1.0&platform=Dev", play.Requests);
                play.Do("key escape");
                Assert.Equal("Opening", play.Scene);
                play.Do("web uniwebview://close");
                Assert.Equal("AppInitial", play.Scene);
            }
        }

        [Fact]
        public void SwipingPastTheLastPageSavesTheTutorialAsReadAndLogsIn()
        {
            using (var play = new Play())
            {
                // Tracing the swipes: -300, +300, -300, -300, -300 nets three forward pages and
                // the pref is still unset; the next -300 is the fourth net forward swipe and marks
                // the tutorial read.
                play.Do("tap Dev", "swipe -300", "swipe 300", "swipe -300", "swipe -300", "swipe -300");
                Assert.Null(play.Pref("UITeach_Readed"));
                play.Do("swipe -300");
                Assert.Equal("1", play.Pref("UITeach_Readed"));
                Assert.Contains(play.Requests, r => r.StartsWith("GET /appwebview/start?"));
                // More swipes and taps on Page4 after login has started must not request the start
                // page again, so Single pins that request to one.
                play.Do("swipe -300", "tap Page4", "tap Page4");
                Assert.Single(play.Requests, r => r.StartsWith("GET /appwebview/start?"));
            }
        }

        [Fact]
        public void TheTestBootWipesPrefsAndGoesToAppInitial()
        {
            // The prefs preset here, tutorial read and uid 7, are wiped by the InitialTest boot,
            // so uid reads back null and the tutorial shows again.
            using (var play = new Play("InitialTest", null, "UITeach_Readed", 1, "uid", "7"))
            {
                Assert.Null(play.Pref("uid"));
                Assert.Equal("AppInitial", play.Scene);
                Assert.True(play.Has("UITecth(Clone)"));
            }
        }
    }
}
