// The store: buying songs, stories and packages with star points, the shortage boxes and recharge.
using System;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class StoreTests
    {
        /// <summary>
        /// Reads the public spriteName field by reflection from the named object's UISprite
        /// component, looking the component up once for its type and again as the target.
        /// </summary>
        static string Sprite(Play play, string name) { return (string)play.Component(name, "UISprite").GetType().GetField("spriteName").GetValue(play.Component(name, "UISprite")); }

        [Fact]
        public void BuyingASongMovesItIntoTheSongsAndLowersTheBalance()
        {
            // The lobby starts with a star balance of 120; after paying 30 the balance label reads
            // 120 - 30 = 90.
            using (var play = LobbyTests.Lobby())
            {
                play.Do("tap 1000_P001");
                Assert.Contains("2Message: 您现有120，确定花30购买儿歌《拔萝卜》吗？", play.Output);
                play.Do("tap 确定");
                Assert.Contains(play.Requests, r => r.StartsWith("POST /lobby/UpdateParentDisplayList") && r.Contains("\"ProductID\":\"P001\"") && r.Contains("\"BuyType\":\"song\""));
                Assert.Contains("Label: 购买成功", play.Output);
                play.Do("tap UIMessageBox(Clone)/Close");
                // The bought song now shows in the songs list as 995_S003, and its store entry
                // 1000_P001 is gone.
                Assert.True(play.Has("SongsMenu/List/995_S003"));
                Assert.Equal(5, LobbyTests.Placeholders(play, "SongsMenu"));
                Assert.False(play.Has("StoreMenu/List/1000_P001"));
                Assert.Equal("90", play.Label("Lobby/StarPoint"));
            }
        }

        [Fact]
        public void AGameFromTheStoreJoinsTheClassroomWhereItStarts()
        {
            using (var play = LobbyTests.Lobby())
            {
                Assert.False(play.Has("ClassroomMenu/List/997_Game_Combo"));
                // The test opens recharge, clears the child lock and receives a VIP finish notice
                // with star=0, and after that the store offers P005 as a free claim.
                play.Do("tap Recharge");
                AccountTests.Unlock(play);
                play.Do("web uniwebview://OnReceiveVIPFinishNotify?star=0");
                play.Do("tap 3004_P005");
                Assert.Contains("2Message: 这是免费的内容，确定要领取吗？", play.Output);
                play.Do("tap 确定");
                // The request carries a classroom list and BuyType game, so the game joins the
                // classroom: the new-items badge reads 7 and tapping the entry loads the
                // Game_Combo scene.
                Assert.Contains(play.Requests, r => r.StartsWith("POST /lobby/UpdateParentDisplayList") && r.Contains("\"ClassroomListID\"") && r.Contains("Game_Combo") && r.Contains("\"BuyType\":\"game\""));
                play.Do("tap UIMessageBox(Clone)/Close");
                Assert.False(play.Has("StoreMenu/List/3004_P005"));
                Assert.Equal("7", play.Label("TabClassroomMenu/NewNumber/Label"));
                play.Do("tap 997_Game_Combo");
                Assert.Equal("Game_Combo", play.Scene);
            }
        }

        [Fact]
        public void APackageShowsItsPicturesBeforeTheConfirmBox()
        {
            using (var play = LobbyTests.Lobby())
            {
                // A package opens a detail box first, showing price 100 and one list entry per
                // picture prefixed by its index; dot 0 uses sprite Page_1 and dot 1 uses Page_0.
                play.Do("tap 2001_P002");
                Assert.Equal("100", play.Label("UIPackageDetailBox(Clone)/Window/Price"));
                Assert.True(play.Has("Window/List/0_/app/pic/info_P002_1.png"));
                Assert.True(play.Has("Window/List/1_/app/pic/info_P002_2.png"));
                Assert.Equal("Page_1", Sprite(play, "Points/0_Point"));
                Assert.Equal("Page_0", Sprite(play, "Points/1_Point"));
                // OK closes the detail box, and only then does the usual confirm box appear, with
                // the package price of 100.
                play.Do("tap OK");
                Assert.False(play.Has("UIPackageDetailBox(Clone)"));
                Assert.Contains("2Message: 您现有120，确定花100购买故事《童话故事包》吗？", play.Output);
            }
        }

        [Fact]
        public void TooFewStarsLeadToTheHowToEarnPage()
        {
            using (var play = LobbyTests.Lobby())
            {
                // Confirming 新年好 ends in the star-shortage box, whose help button opens
                // how_to_earn; the balance stays at 120.
                play.Do("tap 新年好", "tap 确定");
                Assert.Contains("您的星点不足", play.Output);
                play.Do("tap 如何获取更多");
                Assert.Contains("GET /appwebview/how_to_earn", play.Requests);
                Assert.Equal("120", play.Label("Lobby/StarPoint"));
            }
        }

        [Fact]
        public void TooFewCoinsLeadToRecharge()
        {
            using (var play = LobbyTests.Lobby())
            {
                // 三只小猪 is priced in a second balance, which stands at 0 against a price of 6 and
                // is shown with the yuan sprite, so confirming says funds are short and recharge
                // first shows the child lock.
                play.Do("tap 三只小猪");
                Assert.Contains("2Message: 您现有0，确定花6购买故事《三只小猪》吗？", play.Output);
                Assert.Equal("prepaid_word_yuan", Sprite(play, "MessageBox/5Star"));
                play.Do("tap 确定");
                Assert.Contains("Label: 余额不足", play.Output);
                play.Do("tap 充值");
                Assert.True(play.Has("ChildLock(Clone)"));
            }
        }

        [Fact]
        public void RechargeQueriesTheOrderWhichIsNeverPaidAndReloadsTheBalance()
        {
            using (var play = LobbyTests.Lobby())
            {
                // Each recharge opens behind the child lock, and only after AccountTests.Unlock
                // clears it does starpoints_buy load for uid 10001.
                play.Do("tap Recharge");
                AccountTests.Unlock(play);
                Assert.Contains(play.Requests, r => r.StartsWith("GET /appwebview/starpoints_buy?uid=10001"));
                // A recharge finish notice sends its orderId to appbilling/query, and the order
                // comes back unpaid with a message saying so.
                play.Do("web uniwebview://OnReceiveRechargeFinishNotify?orderId=99");
                Assert.Contains("POST /appbilling/query orderId=99", play.Requests);
                Assert.Contains("Label: 订单 99 未支付", play.Output);
                // before counts the balance reloads so far; closing the box adds one and a VIP
                // finish notice adds another, so the count runs to before+1 and then before+2.
                int before = play.Requests.Count(r => r.StartsWith("POST /lobby/GetStarPoint"));
                play.Do("tap UIMessageBox(Clone)/Close");
                Assert.Equal(before + 1, play.Requests.Count(r => r.StartsWith("POST /lobby/GetStarPoint")));
                play.Do("tap Recharge");
                AccountTests.Unlock(play);
                play.Do("web uniwebview://OnReceiveVIPFinishNotify?star=1");
                Assert.Equal(before + 2, play.Requests.Count(r => r.StartsWith("POST /lobby/GetStarPoint")));
                play.Do("tap Recharge");
                AccountTests.Unlock(play);
                // The page offers the error link; the message is URL-escaped in the notice and
                // comes back unescaped as the box text.
                Assert.Contains("[web] link uniwebview://OnReceiveRechargeErrorNotify?message=", play.Output);
                play.Do("web uniwebview://OnReceiveRechargeErrorNotify?message=" + Uri.EscapeDataString("支付失败"));
                Assert.Equal("支付失败", play.Label("UIMessageBox(Clone)/MessageBox/2Message"));
            }
        }

        [Fact]
        public void TheBuyLockAsksTheChildLockAndATrialAccountRegistersBeforeRecharge()
        {
            using (var play = LobbyTests.Lobby())
            {
                // Set takes a JSON string whose ClientCommonSetting is itself a JSON string with
                // ClientBuyLock "1", hence the double escaping; with the lock on, a buy shows the
                // child lock before the purchase box.
                play.Call("ParentSetting", "Set", "{\"ClientCommonSetting\":\"{\\\"ClientBuyLock\\\":\\\"1\\\"}\"}");
                play.Do("tap 1000_P001");
                Assert.True(play.Has("ChildLock(Clone)"));
                Assert.False(play.Has("UIPurchaseBuyingMessageBox(Clone)"));
                AccountTests.Unlock(play);
                Assert.True(play.Has("UIPurchaseBuyingMessageBox(Clone)"));
                // With IsInTrial set to "1" in PlayerPrefs, recharge shows the trial box after the
                // unlock and never requests starpoints_buy.
                play.Call("UnityEngine.PlayerPrefs", "SetString", "IsInTrial", "1");
                play.Do("tap 取消", "tap Recharge");
                AccountTests.Unlock(play);
                Assert.Contains("UIInTrialMessageBox", play.Do("show"));
                Assert.DoesNotContain(play.Requests, r => r.Contains("starpoints_buy"));
            }
        }

        [Fact]
        public void StoreItemsAreGroupedByTypeUnderTheirHeaders()
        {
            using (var play = LobbyTests.Lobby())
            {
                // Each of the three groups starts with a header whose name begins with its type
                // number and ends in _y, followed by its items: type 1 holds P001 and P003, type 2
                // holds P002 and P004, and type 3 holds P005.
                var list = play.Laid("StoreMenu/List");
                Assert.Equal(new[] { "1-1000_P001_y", "1-1000_P001_z", "1000_P001", "1002_P003" }, list.Take(4));
                // At asserts the name is present before taking its index, so a missing entry fails
                // as missing instead of giving -1, which would pass a less-than check.
                int At(string n) { Assert.Contains(n, list); return Array.IndexOf(list, n); }
                Assert.True(At("1002_P003") < At("2-2001_P002_y") && At("2-2001_P002_y") < At("2001_P002") && At("2001_P002") < At("2003_P004"));
                Assert.True(At("2003_P004") < At("3-3004_P005_y") && At("3-3004_P005_y") < At("3004_P005"));
                Assert.Equal(3, list.Count(n => n.EndsWith("_y")));
            }
        }

        [Fact]
        public void AWindowOpensOnceUntilItIsClosed()
        {
            using (var play = LobbyTests.Lobby())
            {
                // tool is the CUITool singleton, reached through the Instance property of the
                // generic Daemon`1, and kind is the WindowType value 0.
                var tool = play.Type("Daemon`1").MakeGenericType(play.Type("CUITool")).GetProperty("Instance").GetValue(null);
                var kind = Enum.ToObject(play.Type("CUITool+WindowType"), 0);
                // Open calls the five-parameter OpenWindow with the prefab path, null, kind, a
                // zero Vector2 and Vector3.one.
                object Open() => tool.GetType().GetMethods().First(m => m.Name == "OpenWindow" && m.GetParameters().Length == 5)
                    .Invoke(tool, new[] { "AssetBundle/Prefab/UIStarPointReward", null, kind, Activator.CreateInstance(play.Type("UnityEngine.Vector2")), play.Type("UnityEngine.Vector3").GetProperty("one").GetValue(null) });
                var first = Open();
                Assert.NotNull(first);
                // A second open while the first window exists returns null; Unity destroys objects
                // only after the current frame, so the wait is needed before opening succeeds
                // again.
                Assert.Null(Open());
                play.Call("UnityEngine.Object", "Destroy", first);
                play.Do("wait 0.1");
                Assert.NotNull(Open());
            }
        }
    }
}
