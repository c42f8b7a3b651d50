// Login, child choice, modify and add child, and the parent centre.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test builds its own Play inside a using block and drives it through text commands:
    /// "tap" presses a named control, "web" feeds a link to the web view, "wait" advances time. Do
    /// returns what those commands printed, and Output, Requests, Pref, Label and Has are read
    /// afterwards.
    /// </summary>
    public class AccountTests
    {
        /// <summary>
        /// Runs a signed-in start from the Opening scene: taps Dev, then follows the login link for
        /// uid 10001, with trial placed into IsInTrial. It returns the Play undisposed, so each
        /// caller owns it and wraps it in using.
        /// </summary>
        static Play Account(string trial = "0", Action<System.Text.Json.Nodes.JsonNode> data = null)
        {
            var play = new Play("Opening", data, "UITeach_Readed", 1);
            play.Do("tap Dev", "web uniwebview://LoginSuccess?uid=10001&AccessToken=token-10001&IsInTrial=" + trial);
            return play;
        }

        /// <summary>Answers the child lock's question on its digit buttons, or a wrong answer.</summary>
        internal static void Unlock(Play play, bool right = true)
        {
            // The question label must hold two integers around " × "; if it doesn't, the groups
            // are empty and int.Parse throws FormatException rather than tapping anything.
            var m = Regex.Match(play.Label("ChildLock(Clone)/Question"), @"(\d+) × (\d+)");
            var answer = (int.Parse(m.Groups[1].Value) * int.Parse(m.Groups[2].Value)).ToString();
            // A wrong answer keeps the length and bumps only the last digit, wrapping at ten: 3 ×
            // 4 = 12 becomes "13", and 3 × 3 = 9 becomes "0", so it never equals the right answer.
            if (!right) answer = answer.Substring(0, answer.Length - 1) + (answer[answer.Length - 1] - '0' + 1) % 10;
            // Each character of the answer is tapped in order on the buttons named Digit0 to
            // Digit9.
            foreach (var digit in answer) play.Do("tap Digit" + digit);
        }

        [Fact]
        public void TheLoginPageKeepsTheAccountAndGoesToTheChildChoice()
        {
            // Built by hand instead of with Account so the link printed by Dev can be checked
            // before it is followed.
            using (var play = new Play("Opening", null, "UITeach_Readed", 1))
            {
                play.Do("tap Dev");
                Assert.Contains("[web] link uniwebview://LoginSuccess?uid=10001&AccessToken=token-10001&IsInTrial=0", play.Output);
                play.Do("web uniwebview://LoginSuccess?uid=10001&AccessToken=token-10001&IsInTrial=0");
                Assert.Equal("token-10001", play.Pref("AccessToken"));
                Assert.Equal("AccountSelect", play.Scene);
                // Requests entries read as method, path, then the form body, so this matches the
                // home list request made with the stored token.
                Assert.Contains("POST /appwebview/home uid=10001&access_token=token-10001", play.Requests);
            }
        }

        [Fact]
        public void TappingAChildKeepsItAndLoadsTheLobby()
        {
            using (var play = Account())
            {
                Assert.Contains("Boy <37>", play.Do("show"));
                Assert.Contains("Girl <>", play.Do("show"));
                // Seeds prefs before the tap: an old app list stored under child 37's key, and cid
                // pointing at the other child. The tap therefore has to overwrite cid itself, and
                // the lobby badge of 6 is checked against this state.
                play.Call("UnityEngine.PlayerPrefs", "SetString", "YW.OldAppList37", "[\"App01\"]");
                play.Call("UnityEngine.PlayerPrefs", "SetString", "cid", "38");
                play.Call("LobbyMenuItemStorage", "IsNewItem", "YW.OldAppList", "App01");
                play.Do("tap 小明");
                // Select(play.Pref) reads the four keys in order, so the expected array lines up
                // with cid, nickname, sex and photo.
                Assert.Equal(new[] { "37", "小明", "M", "http://devpic.example/member/37.png" },
                    new[] { "cid", "ChildNickname", "ChildSex", "ChildPhotoUrl" }.Select(play.Pref));
                Assert.Equal("Lobby", play.Scene);
                Assert.Equal("6", play.Label("TabAppMenu/NewNumber/Label"));
            }
        }

        [Fact]
        public void ADefaultChildIsModifiedFirstAndTheListReloadsWhenThePageCloses()
        {
            using (var play = Account())
            {
                play.Do("tap 修改小孩");
                Assert.Contains("GET /appwebview/setchildinfo?childid=38", play.Requests);
                // Saving through the page renames child 38 and sets it to F; the label check below
                // shows the list was rebuilt with the new name.
                play.Do("web setchildinfo/save?childid=38&nickname=小红&sex=F");
                Assert.Equal("AccountSelect", play.Scene);
                Assert.Contains("[label] UIAccountSelect/ChildList/Child(Clone)/Card/Label: 小红", play.Output);
                // One home request comes from the login and the second from the reload after the
                // page closed; a missing reload leaves the count at 1.
                Assert.Equal(2, play.Requests.Count(r => r.StartsWith("POST /appwebview/home")));
            }
        }

        /// <summary>The login page's trial account has its own children; it registers before adding one.</summary>
        [Fact]
        public void ATrialAccountFromTheLoginPageRegistersBeforeAddingAChild()
        {
            using (var play = new Play("Opening", null, "UITeach_Readed", 1))
            {
                play.Do("tap Dev");
                const string trial = "uniwebview://LoginSuccess?uid=10002&AccessToken=token-10002&IsInTrial=1";
                Assert.Contains("[web] link " + trial, play.Output);
                play.Do("web " + trial);
                // The trial uid 10002 is served its own child list, not that of account 10001.
                Assert.Equal("乐乐", play.Label("ChildList/Child(Clone)/Card/Label"));
                play.Do("tap 添加小孩");
                // Adding a child opens the child lock first, so it is answered before the register
                // button is reachable.
                Unlock(play);
                play.Do("tap 注册", "web bindaccount/save?uid=10002&account=p");
                Assert.Equal("0", play.Pref("IsInTrial"));
                // The requests are joined into one string because Assert.Contains on a string
                // matches a substring, while on the collection it needs an exact element.
                Assert.Contains("GET /appwebview/signup_childdata?uid=10002", string.Join("\n", play.Requests));
                play.Do("web signup_childdata/save?uid=10002&nickname=小华&sex=F");
                Assert.Contains("[label] UIAccountSelect/ChildList/Child(Clone)/Card/Label: 小华", play.Output);
                // Entry 1 in the server's accounts is the trial account; its two children are the
                // one shown on login plus the one just added.
                Assert.Equal(2, GameTests.Data(play)["accounts"][1]["children"].AsArray().Count);
            }
        }

        [Fact]
        public void TheChildLockStaysShutOnAWrongAnswerAndAFullAccountAddsAtOnce()
        {
            using (var play = Account())
            {
                play.Do("tap 添加小孩");
                var asked = play.Label("ChildLock(Clone)/Question");
                // After a wrong answer the lock must stay open and no signup page may be
                // requested; the right answer then closes it and sends the request.
                Unlock(play, false);
                Assert.True(play.Has("ChildLock(Clone)"));
                Assert.DoesNotContain(play.Requests, r => r.Contains("signup_childdata"));
                Unlock(play);
                Assert.False(play.Has("ChildLock(Clone)"));
                Assert.Contains(play.Requests, r => r.StartsWith("GET /appwebview/signup_childdata?uid=10001"));
                // Account 10001 logs in with IsInTrial=0, so adding goes straight on without the
                // trial message box.
                Assert.False(play.Has("UIInTrialMessageBox"));
            }
        }

        [Fact]
        public void TheChildLocksCloseButtonSendsNothing()
        {
            using (var play = Account())
            {
                // Closing the lock must not open the menu page, and the next tap asks the question
                // again instead of remembering a pass.
                play.Do("tap 家长中心", "tap ChildLock(Clone)/Close");
                Assert.False(play.Has("ChildLock(Clone)"));
                Assert.DoesNotContain(play.Requests, r => r.Contains("appwebview/menu"));
                play.Do("tap 家长中心");
                Assert.True(play.Has("ChildLock(Clone)"));
            }
        }

        [Fact]
        public void TheParentCentresMessagesWork()
        {
            using (var play = Account())
            {
                play.Do("tap 家长中心");
                Unlock(play);
                Assert.Contains("GET /appwebview/menu", play.Requests);
                play.Do("web uniwebview://refresh");
                Assert.Contains("POST /lobby/GetStarPoint MemberID=10001", play.Requests);
                // Follow finds the first link printed for a message name anywhere in Output, feeds
                // it back as a web command and returns what that printed. With no such link, the
                // group is empty and only "web " is sent.
                string Follow(string message) { return play.Do("web " + Regex.Match(play.Output, @"\[web\] link (uniwebview://" + message + @"\?\S*)").Groups[1].Value); }
                Assert.Contains("[appfilter] app filter for kid 37, personal", Follow("OnReceivehomelockNotify"));
                // Both calls follow the same first DownloadAndPlay link; after 60 seconds exactly
                // one movie line is expected, so the second request must not play the file again.
                var played = Follow("DownloadAndPlay") + Follow("DownloadAndPlay") + play.Do("wait 60");
                Assert.Single(Regex.Matches(played, @"\[movie\] s_10001_S001\.mp4"));
                Assert.Contains("[web] script showFileList([])", Follow("OnReceiveFileListNotify"));
                Assert.Contains("[web] script showVersion('1','1.0')", Follow("OnReceiveVersionNotify"));
                Assert.Contains("[billing] order 20261218001 not paid", Follow("OnReceiveCMBillingNotify"));
                // The data is URL-escaped JSON whose ClientCommonSetting is itself a JSON string;
                // WifiOnly "1" must read as true and the nested limit as "15".
                play.Do("web uniwebview://OnReceiveParentSettingNotify?data=" + Uri.EscapeDataString("{\"WifiOnly\":\"1\",\"ClientCommonSetting\":\"{\\\"ClientPlayTimeLimit\\\":\\\"15\\\"}\"}"));
                Assert.True((bool)play.Call("ParentSetting", "IsWifiOnly"));
                Assert.Equal("15", play.Call("ParentSetting", "LimitTime"));
                play.Do("web uniwebview://OnReceiveBillingFinishNotify?orderId=77");
                Assert.Contains("POST /appbilling/query orderId=77", play.Requests);
                Assert.Contains("Label: 订单 77 未支付", play.Output);
                // The +36 star animation is only checked after the billing message box has been
                // closed.
                play.Do("tap UIMessageBox(Clone)/Close");
                Assert.Contains("[label] UIAccountSelect/AddStarAni(Clone)/Count: +36", play.Output);
                // ServerTime is set by hand so that its removal on logout can be seen.
                play.Call("UnityEngine.PlayerPrefs", "SetString", "ServerTime", "1");
                play.Do("web uniwebview://OnReceiveLogoutSuccessNotify");
                Assert.Null(play.Pref("ServerTime"));
                // Logging in again must not leave the parent centre open, and the list is fetched
                // only once more, for two home requests in all.
                play.Do("web uniwebview://LoginSuccess?uid=10001&AccessToken=token-10001&IsInTrial=0");
                Assert.False(play.Has("ParentCenter"));
                Assert.Equal(2, play.Requests.Count(r => r.StartsWith("POST /appwebview/home")));
            }
        }

        [Fact]
        public void ParentSettingsFollowTheChildsPersonalSettingsElseTheCommonOnes()
        {
            // No account and no settings are loaded here, so the values checked first are the
            // defaults: limit "5" and resolution mark "s".
            using (var play = new Play("InitialTest"))
            {
                Assert.Equal("5", play.Call("ParentSetting", "LimitTime"));
                Assert.Equal("s", play.Call("ParentSetting", "MovieResolutionMark"));
                // Personalising with an empty personal list and a null common setting still falls
                // back to the default limit of 5.
                play.Call("ParentSetting", "Set", "{\"ClientPersonalize\":\"1\",\"ClientPersonalSettings\":\"\",\"ClientCommonSetting\":null}");
                Assert.Equal("5", play.Call("ParentSetting", "LimitTime"));
                // Child 37 gets limit 10 and buy lock "1"; the common setting has 30 and "0".
                // MovieRes "H" must come back as the lower-case mark "h".
                play.Call("ParentSetting", "Set", "{\"ClientPersonalize\":\"1\",\"MovieRes\":\"H\",\"ClientCommonSetting\":\"{\\\"ClientPlayTimeLimit\\\":\\\"30\\\",\\\"ClientBuyLock\\\":\\\"0\\\"}\","
                    + "\"ClientPersonalSettings\":\"[{\\\"MemberID\\\":\\\"37\\\",\\\"PersonalSetting\\\":{\\\"ClientPlayTimeLimit\\\":\\\"10\\\",\\\"ClientBuyLock\\\":\\\"1\\\"}}]\"}");
                play.Call("UnityEngine.PlayerPrefs", "SetString", "cid", "37");
                Assert.Equal("10", play.Call("ParentSetting", "LimitTime"));
                Assert.True((bool)play.Call("ParentSetting", "IsBuyLock"));
                // Child 38 has no personal entry, so the common values 30 and no buy lock apply.
                play.Call("UnityEngine.PlayerPrefs", "SetString", "cid", "38");
                Assert.Equal("30", play.Call("ParentSetting", "LimitTime"));
                Assert.False((bool)play.Call("ParentSetting", "IsBuyLock"));
                Assert.Equal("h", play.Call("ParentSetting", "MovieResolutionMark"));
            }
        }
    }
}
