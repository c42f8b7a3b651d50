// The rules the start path rests on: the version check's branches, the text loader's memory cache and
// retry, the CSV table, and the asset bundle manager's progress and finish.
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts a fresh Play session and drives the game's start path and loaders through
    /// reflection. It then checks the scene the host reports, the text it printed and the request
    /// log kept by the server. The Loader helper builds a WwwTextLoader with its memory cache on
    /// and appends each OnLoadedFinish text to a shared list. Comparing that list with the count of
    /// logged requests tells a cached answer from a fetched one. The bundle tests register every
    /// resource with the Resource helper, call Load on the manager once, and then advance time with
    /// wait commands.
    /// </summary>
    public class LoaderTests
    {
        /// <summary>
        /// Two kinds of answer are expected to take the same path to the AppInitial scene: one that
        /// is not JSON at all, and one whose valid flag is false.
        /// </summary>
        [Theory]
        [InlineData("<html>not json</html>")]
        [InlineData("{\"valid\":false,\"msg\":\"m\",\"data\":null}")]
        public void AVersionAnswerWithoutAnOfferStartsTheApp(string answer)
        {
            using (var play = new Play())
            {
                // The result handler is called directly on the server-select component with the
                // answer text, so no version request is made and only the branch on the answer is
                // exercised.
                Play.Invoke(play.Component("UISelectServer(Clone)", "UISelectServer"), "OnVersionCheckResult", answer);
                play.Do("wait 1");
                Assert.Equal("AppInitial", play.Scene);
            }
        }

        static object Loader(Play play, string url, List<string> results)
        {
            // FlattenHierarchy lets Create be found even if the static factory is declared on a
            // base type; Invoke gets a null target because the method is static.
            var loader = play.Type("WwwTextLoader").GetMethod("Create", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy).Invoke(null, null);
            // BaseUrl and IsUsedMemoryCache are fields of the object held in the loader's Setup
            // field, not of the loader itself.
            var setup = loader.GetType().GetField("Setup").GetValue(loader);
            setup.GetType().GetField("BaseUrl").SetValue(setup, url);
            setup.GetType().GetField("IsUsedMemoryCache").SetValue(setup, true);
            // Every finished load appends its text to the caller's list, so one list can collect
            // answers from several loaders; the caller still has to call Load.
            Play.On(loader, "OnLoadedFinish", a => results.Add((string)a[0]));
            return loader;
        }

        [Fact]
        public void TheMemoryCacheAnswersTheSameUrlUntilItIsRemoved()
        {
            using (var play = new Play())
            {
                const string url = "http://dev.example/ajax/AppVersionCheck";
                var results = new List<string>();
                // Two separate loaders ask for the same URL, each given 0.1 s to finish.
                for (int i = 0; i < 2; i++)
                {
                    Play.Invoke(Loader(play, url, results), "Load");
                    play.Do("wait 0.1");
                }
                // Only one request reaches the server, yet both loaders report the valid:false
                // body, so the second answer came from the memory cache.
                Assert.Single(play.Requests, r => r.Contains("AppVersionCheck"));
                Assert.Equal(2, results.Count(r => r.Contains("\"valid\":false")));
                // Remove is a static method of the closed WwwLoaderMemoryCache<string>, hence the
                // null target; it is given the same URL string that was used as BaseUrl.
                play.Type("WwwLoaderMemoryCache`1").MakeGenericType(typeof(string)).GetMethod("Remove").Invoke(null, new object[] { url });
                Play.Invoke(Loader(play, url, results), "Load");
                play.Do("wait 0.1");
                // With the entry removed, a third load goes to the server again, raising the
                // logged count from 1 to 2.
                Assert.Equal(2, play.Requests.Count(r => r.Contains("AppVersionCheck")));
            }
        }

        [Fact]
        public void AFailedLoadShowsTheRetryBoxAndRetriesOnItsButton()
        {
            using (var play = new Play())
            {
                var results = new List<string>();
                // The server has no route for this path, so the load fails and 404 appears in the
                // printed output.
                var loader = Loader(play, "http://dev.example/nothing/here", results);
                // AddExceptionHandler is generic over the handler type, so it is closed over
                // UIWwwLoaderManualRetry before it is invoked; it is added before Load so that the
                // first failure reaches it.
                loader.GetType().GetMethod("AddExceptionHandler").MakeGenericMethod(play.Type("UIWwwLoaderManualRetry")).Invoke(loader, null);
                Play.Invoke(loader, "Load");
                play.Do("wait 0.1");
                Assert.Contains("404", play.Output);
                Assert.True(play.Has("重试"));
                // Tapping the retry button sends a second request to the same path; both requests
                // fail, so no text ever reaches results.
                play.Do("tap 重试");
                Assert.Equal(2, play.Requests.Count(r => r.Contains("/nothing/here")));
                Assert.Empty(results);
            }
        }

        [Fact]
        public void CsvRowsKeepQuotedCommasAndEscapedNewLinesAndMissingIdsShowStarred()
        {
            using (var play = new Play("InitialTest"))
            {
                // Rows are keyed by their first column as an int, and that id also stays as the
                // first cell. "1,\"x,y\",z" gives row 1 as [1, "x,y", z], keeping the quoted
                // comma. The escaped \n in "a\\nb" becomes a real newline in row 2's second cell.
                var rows = (Dictionary<int, List<string>>)play.Call("CsvReader", "ToDictionary", "1,\"x,y\",z\n2,a\\nb\n");
                Assert.Equal(new[] { "1", "x,y", "z" }, rows[1]);
                Assert.Equal("a\nb", rows[2][1]);
                // A second row with id 1 throws inside the reflected call, and reflection wraps
                // that exception in TargetInvocationException.
                Assert.Throws<System.Reflection.TargetInvocationException>(() => play.Call("CsvReader", "ToDictionary", "1,a\n1,b"));
                // CommonData's singleton is reached through the static Instance property of the
                // closed Daemon<CommonData>.
                var data = play.Type("Daemon`1").MakeGenericType(play.Type("CommonData")).GetProperty("Instance").GetValue(null);
                Assert.Equal("加载中，请稍候...", Play.Invoke(data, "UIContent", 400001));
                // An id with no text comes back as the id between asterisks, so 123 gives "*123*".
                Assert.Equal("*123*", Play.Invoke(data, "UIContent", 123));
            }
        }
    

        /// <summary>
        /// Builds parameters for one bundle under the CDN's Android folder and registers them with
        /// AddResource. Requires maps asset names to the types to load, or is null for none. The
        /// helper puts a TestFirstDownLoad component on the returned object and returns that
        /// component.
        /// </summary>
        static object Resource(Play play, object manager, string bundle, Dictionary<string, Type> requires)
        {
            var p = Activator.CreateInstance(play.Type("AssetBundleResourceParameters"));
            var load = p.GetType().GetField("LoadParam").GetValue(p);
            load.GetType().GetField("Url").SetValue(load, "http://devcdn.example:8001/Android/" + bundle);
            p.GetType().GetField("Requires").SetValue(p, requires);
            var go = Play.Invoke(manager, "AddResource", p);
            return Play.Invoke(go, "AddComponent", play.Type("TestFirstDownLoad"));
        }

        [Fact]
        public void BundlesReportTheirAssetsAndFinishOnceAllAreLoaded()
        {
            using (var play = new Play("InitialTest"))
            {
                var manager = play.Add("AssetBundleManager");
                var loaded = new List<string>();
                int finished = 0;
                Play.On(manager, "OnResourceLoaded", a => loaded.Add(a[0] + ":" + a[1].GetType().Name));
                Play.On(manager, "OnFinishLoaded", a => finished++);
                // Progress is 0 before any resource is added or loaded.
                Assert.Equal(0f, Play.Invoke(manager, "Progress"));
                var first = Resource(play, manager, "ItemIcon.unity3d", new Dictionary<string, Type> { { "song_S001", play.Type("UnityEngine.Texture2D") } });
                // Both resources name the same bundle, and only the first asks for a specific
                // asset.
                var second = Resource(play, manager, "ItemIcon.unity3d", null);
                Play.Invoke(manager, "Load");
                play.Do("wait 0.1");
                // The finish event fires once for the two resources together, not once per
                // resource.
                Assert.Equal(1, finished);
                Assert.Equal(1f, Play.Invoke(manager, "Progress"));
                // The asset named in Requires is reported first, followed by the bundle's listed
                // assets.
                Assert.Equal(new[] { "song_S001:Texture2D", "Game_XQG20001:Texture2D" }, loaded.Take(2));
                // The number of reports is one more than the length of the bundle's asset list in
                // the server's data, so a list of N assets gives N + 1 reports.
                Assert.Equal(1 + ((System.Text.Json.Nodes.JsonNode)play.Get("Player.Host", "Server").GetType().GetField("Data").GetValue(play.Get("Player.Host", "Server")))["bundles"]["ItemIcon.unity3d"].AsArray().Count, loaded.Count);
                // isAssetBundleLoaded is a private instance field of the component, so it is read
                // with NonPublic | Instance.
                Assert.True((bool)first.GetType().GetField("isAssetBundleLoaded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(first));
            }
        }

        [Fact]
        public void AMissingBundleIsAskedForAgainAfterFiveSecondsAndNeverFinishes()
        {
            using (var play = new Play("InitialTest"))
            {
                var manager = play.Add("AssetBundleManager");
                int finished = 0;
                Play.On(manager, "OnFinishLoaded", a => finished++);
                Resource(play, manager, "Nothing.unity3d", null);
                Play.Invoke(manager, "Load");
                // Six seconds cover the first request at Load and one retry five seconds later, so
                // the missing bundle is asked for exactly twice. Progress stays 0 and the finish
                // event never fires.
                play.Do("wait 6");
                Assert.Equal(2, play.Requests.Count(r => r.Contains("Nothing.unity3d")));
                Assert.Equal(0, finished);
                Assert.Equal(0f, Play.Invoke(manager, "Progress"));
            }
        }
    }
}
