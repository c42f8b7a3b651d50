// The lobby: its menus filled from the server, new tags, classroom games, partner apps and the play-time
// limit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Signs in through the host's scripted taps and web callbacks, then reads the lobby back from
    /// labels, the laid-out order of grid children, the request log and the printed output. Lobby
    /// is the shared entry that the media and quiz tests also use. It opens the Opening scene with
    /// the teaching flag already stored, taps the dev login and feeds a LoginSuccess callback for
    /// account 10001. It then picks the child by name, and its data callback can edit the server's
    /// JSON before the server starts. Grid items are named by place and item id, such as 997_S001,
    /// so an item's name changes when its place does.
    /// </summary>
    public class LobbyTests
    {
        /// <summary>
        /// UITeach_Readed = 1 is written as a pref before the scene loads. The three commands run
        /// in order in one Do call: dev login, the login callback, then a tap on the child's name.
        /// </summary>
        internal static Play Lobby(Action<System.Text.Json.Nodes.JsonNode> data = null, string child = "小明")
        {
            var play = new Play("Opening", data, "UITeach_Readed", 1);
            play.Do("tap Dev", "web uniwebview://LoginSuccess?uid=10001&AccessToken=token-10001&IsInTrial=0", "tap " + child);
            return play;
        }

        /// <summary>The placeholders in the menu's grid (each menu is refreshed twice on entry).</summary>
        internal static int Placeholders(Play play, string menu) { return play.Laid(menu + "/List").Count(n => n.EndsWith("_TempItem")); }

        [Fact]
        public void TheLobbyShowsTheChildTheBalanceAndEveryMenuWithIconsAndNewTags()
        {
            using (var play = Lobby())
            {
                // The show command prints the whole object tree, and later asserts search that
                // text.
                var shown = play.Do("show");
                Assert.Equal("小明", play.Label("UserPic/Nickname"));
                Assert.Contains("Boy <37>", shown);
                Assert.Equal("120", play.Label("Lobby/StarPoint"));
                Assert.Contains("Banner <child_index>", shown);
                foreach (var item in new[] { "ClassroomMenu/List/998_Game_Boss", "ClassroomMenu/List/997_Game_WaterBall", "AppMenu/List/993_App01",
                    "SongsMenu/List/997_S001", "StoriesMenu/List/997_T001", "StoreMenu/List/1000_P001" })
                    Assert.True(play.Has(item), item);
                Assert.Contains("997_Game_WaterBall [tap]\n            ImageTexture <Game_XQG20005>", shown);
                // Placeholder counts per menu, in the order App, Songs, Stories.
                Assert.Equal(new[] { 2, 6, 4 }, new[] { "App", "Songs", "Stories" }.Select(m => Placeholders(play, m + "Menu")));
                Assert.False(play.Has("AppMenu/List/992_TempItem/NewTag"));
                // Each tab's NewNumber label counts the items in that menu that are still marked
                // new.
                Assert.Equal(new[] { "6", "7", "2", "2", "5" }, new[] { "Classroom", "App", "Songs", "Stories", "Store" }.Select(m => play.Label("Tab" + m + "Menu/NewNumber/Label")));
                // Tapping an app item lowers the App tab's count from 7 to 6.
                play.Do("tap 托克厨房");
                Assert.Equal("6", play.Label("TabAppMenu/NewNumber/Label"));
                // After leaving and re-entering the lobby the count stays 6, so the click is kept
                // outside the scene.
                play.Call("Teleportation", "Goto", "Lobby");
                play.Do("wait 1");
                Assert.Equal("6", play.Label("TabAppMenu/NewNumber/Label"));
            }
        }

        /// <summary>The trial account's child sees that account's own balance and songs, not the other account's.</summary>
        [Fact]
        public void EachAccountHasItsOwnBalanceAndLists()
        {
            using (var play = new Play("Opening", null, "UITeach_Readed", 1))
            {
                // Runs the same steps as Lobby but for account 10002 in trial mode with its own
                // child, which is why the shared helper is not used.
                play.Do("tap Dev", "web uniwebview://LoginSuccess?uid=10002&AccessToken=token-10002&IsInTrial=1", "tap 乐乐");
                Assert.Equal("20", play.Label("Lobby/StarPoint"));
                var songs = play.Laid("SongsMenu/List");
                Assert.Contains(songs, n => n.EndsWith("_S001"));
                Assert.DoesNotContain(songs, n => n.EndsWith("_S002"));
            }
        }

        [Fact]
        public void AClassroomGameItemLoadsItsSceneOnce()
        {
            using (var play = Lobby())
            {
                play.Do("tap 997_Game_WaterBall");
                Assert.Equal("Game_WaterBall", play.Scene);
                // Exactly one "[scene] Game_" line is printed, so the tap loads the game scene a
                // single time.
                Assert.Single(Regex.Matches(play.Output, @"\[scene\] Game_"));
            }
        }

        [Fact]
        public void APartnerAppIsRecordedAndOpenedAndADemoAppOnlyRecorded()
        {
            using (var play = Lobby())
            {
                // This app has a URL scheme, and opening it prints an [url] line.
                play.Do("tap 阿毛的烘焙屋");
                Assert.Contains("[url] isbakery://", play.Output);
                play.Do("tap 割绳子2");
                // Once the first app's line is removed from the output no other [url] line is
                // left, so the second tap opens nothing.
                Assert.DoesNotContain("[url] ", play.Output.Replace("[url] isbakery://", ""));
                // The ActRecord post carries the member, child and item ids and the type App.
                Assert.Contains("POST /lobby/ActRecord MemberID=10001&ChildID=37&ItemID=App04&Type=App", play.Requests);
            }
        }

        [Fact]
        public void AtThePlayTimeLimitTheBoxShowsAndOnlyTheChildLockRemovesIt()
        {
            using (var play = Lobby())
            {
                // A limit of "5" matches the 298 to 300 second window below, so the limit is
                // counted in minutes.
                Assert.Equal("5", play.Call("ParentSetting", "LimitTime"));
                // The engine's frame counter serves as the clock, at 30 frames per second.
                int Frame() => (int)play.Get("UnityEngine.Hosting.Engine", "FrameCount");
                int start = Frame();
                play.Do("wait 297");
                Assert.False(play.Has("UIAntiAddict(Clone)"));
                // After 297 s with no box, half-second waits are repeated (at most 40, or 20 s)
                // until the box shows. The elapsed time must then fall between 298 and 300 s.
                for (int i = 0; i < 40 && !play.Has("UIAntiAddict(Clone)"); i++) play.Do("wait 0.5");
                Assert.InRange((Frame() - start) / 30.0, 298, 300);
                // The escape key is printed as handled by the box with no effect, and the box
                // stays open.
                Assert.Contains("UIAntiAddict Nothing", play.Do("wait 1", "key escape"));
                play.Do("tap 确定");
                // Confirming alone does not close the box; it goes only after the child lock is
                // passed.
                AccountTests.Unlock(play);
                Assert.False(play.Has("UIAntiAddict(Clone)"));
                // ClientCommonSetting is itself a JSON string inside the JSON, which is why its
                // quotes are escaped twice. It sets ClientPlayTimeLimit to "1", and the box is
                // back within 61 s.
                play.Call("ParentSetting", "Set", "{\"ClientCommonSetting\":\"{\\\"ClientPlayTimeLimit\\\":\\\"1\\\"}\"}");
                play.Do("wait 61");
                Assert.True(play.Has("UIAntiAddict(Clone)"));
            }
        }

        [Fact]
        public void NewTagsAreKeptPerChild()
        {
            using (var play = new Play("InitialTest"))
            {
                // The cid pref selects which child's new-tag records are read and written.
                play.Call("UnityEngine.PlayerPrefs", "SetString", "cid", "37");
                play.Call("LobbyMenuItemStorage", "OnNewItemClick", "YW.OldAppList", "App01");
                Assert.False((bool)play.Call("LobbyMenuItemStorage", "IsNewItem", "YW.OldAppList", "App01"));
                play.Call("UnityEngine.PlayerPrefs", "SetString", "cid", "38");
                // Clear is called after each cid change so the storage is read again for the
                // current child. The click stored for child 37 is not seen by child 38, and it is
                // seen again once cid is 37.
                play.Call("LobbyMenuItemStorage", "Clear");
                Assert.True((bool)play.Call("LobbyMenuItemStorage", "IsNewItem", "YW.OldAppList", "App01"));
                play.Call("UnityEngine.PlayerPrefs", "SetString", "cid", "37");
                play.Call("LobbyMenuItemStorage", "Clear");
                Assert.False((bool)play.Call("LobbyMenuItemStorage", "IsNewItem", "YW.OldAppList", "App01"));
            }
        }

        [Fact]
        public void ARefreshReusesAnItemAndRenamesItByItsNewPlace()
        {
            using (var play = Lobby())
            {
                Assert.True(play.Has("SongsMenu/List/996_S002"));
                // The dictionary carries the same fields the server sends for a song item.
                var song = new Dictionary<string, object> { { "ItemID", "S002" }, { "ItemName", "两只老虎" }, { "Image", "/app/pic/song_S002.png" }, { "URL", "/app/movie/S002.mp4" } };
                // RefreshItem is given a list that holds only S002, so S002's place changes.
                Play.Invoke(play.Component("SongsMenu", "UISongsMenu"), "RefreshItem", new List<object> { song });
                play.Do("wait 0.1");
                // The item is renamed for its new place, 996 becoming 997, and the old name no
                // longer exists.
                Assert.True(play.Has("SongsMenu/List/997_S002"));
                Assert.False(play.Has("SongsMenu/List/996_S002"));
            }
        }
    }
}
