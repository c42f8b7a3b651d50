// The pretest chain: from the lobby's pretest item, or from the login page's fast-login pretest, through
// its games to the one result post, the success board and the pretest report.
using System;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Runs a pretest from either of its entries and plays its games to the end with
    /// GameTests.PlayThrough, passing Right to judge each answer board. It then checks the order of
    /// the games, the posted result, and the board or report that follows. The lobby entry uses
    /// child 37 and exam E1001. The fast-login entry comes from a LobbyGame callback with cid 38
    /// and exam E1002 and skips the account login.
    /// </summary>
    public class QuizTests
    {
        static bool Right(object board)
        {
            var v = board.GetType().GetField("rightorwrong").GetValue(board);
            // rightorwrong may be a bool or an int, and for an int, 1 counts as right.
            return v is bool b ? b : (int)v == 1;
        }

        [Fact]
        public void APretestChainsItsGamesOnItsQuestionsPostsOnceAndShowsTheSuccessBoard()
        {
            using (var play = LobbyTests.Lobby())
            {
                play.Do("wait 2", "tap 999_pretestExamE1001", "wait 3");
                Assert.Equal("Game_FakeMonkey", play.Scene);
                Assert.Equal("测验开始", play.Label("PretestTitle(Clone)/Title"));
                Assert.Equal("E1001", play.Pref("ExamId"));
                GameTests.PlayThrough(play, "Ans", null, Right, 900);
                // Substring(8) drops the 8-character "[scene] " prefix, leaving only the scene
                // name.
                var scenes = play.Output.Split('\n').Where(l => l.StartsWith("[scene] Game_")).Select(l => l.Substring(8));
                Assert.Equal(new[] { "Game_FakeMonkey", "Game_Rescue", "Game_Combo", "Game_WaterBall", "Game_Valley" }, scenes);
                var result = GameTests.Data(play)["scores"][0]["data"]["result"].AsArray();
                // Two questions per game, in the order the games were played.
                Assert.Equal(new[] { "Q101", "Q102", "Q401", "Q402", "Q601", "Q602", "Q501", "Q502", "Q201", "Q202" }, result.Select(r => (string)r["qid"]));
                Assert.Equal(9, result.Count(r => (int)r["correct"] == 1));
                play.Do("wait 6");
                // The result is posted once through SendScore, and the other score endpoint is
                // never used.
                Assert.Single(play.Requests, r => r.Contains("SendScore"));
                Assert.DoesNotContain(play.Requests, r => r.Contains("MobileSendscore"));
                Assert.Equal("完成测验 E1001：答对 9/10 题", play.Label("SuccessBoard(Clone)/Content"));
                Assert.Contains("SuccessBoard(Clone)/StarNum: 9", play.Output);
                play.Do("tap gobackbtn", "wait 3");
                Assert.Equal("Lobby", play.Scene);
                // The balance of 120 plus the 9 stars won gives 129.
                Assert.Equal("129", play.Label("StarPoint"));
                // The finished pretest's item is gone from the lobby.
                Assert.False(play.Has("999_pretestExamE1001"));
            }
        }

        [Fact]
        public void AFastLoginPretestHasNineStarsAndItsBackButtonAsksThenLeadsToTheParentSetUp()
        {
            using (var play = new Play("Opening", null, "UITeach_Readed", 1))
            {
                play.Do("tap Dev", "web uniwebview://LobbyGame?cid=38&ExamID=E1002", "wait 3");
                Assert.Equal("Game_FakeMonkey", play.Scene);
                // The score board holds nine children, one per star.
                Assert.Equal(9, play.Laid("ScoreBoard").Length);
                // Leaving is confirmed first: after the back button the scene stays put and the
                // warning prints, and the report and parent set-up page load only after
                // confirming.
                play.Do("wait 3", "tap btnback");
                Assert.Equal("Game_FakeMonkey", play.Scene);
                Assert.Contains("测验还没有完成，离开后请家长完成设置。", play.Output);
                var page = play.Do("tap 确定离开", "wait 2");
                Assert.Equal("ExperiencePretestReport", play.Scene);
                Assert.Contains("appwebview/signup_parentsetup?IsFastLogin=true&ExamID=E1002", page);
                play.Do("web uniwebview://LoginSuccess?uid=10001&AccessToken=token-10001&IsInTrial=0");
                // A LoginSuccess callback from that page leads to the account selection scene.
                Assert.Equal("AccountSelect", play.Scene);
            }
        }

        [Fact]
        public void AFastLoginPretestEndsOnItsReport()
        {
            using (var play = new Play("Opening", null, "UITeach_Readed", 1))
            {
                play.Do("tap Dev", "web uniwebview://LobbyGame?cid=38&ExamID=E1002", "wait 3");
                GameTests.PlayThrough(play, "Ans", null, Right, 600);
                play.Do("wait 6");
                Assert.Equal("ExperiencePretestReport", play.Scene);
                Assert.Contains("appwebview/PretestReport/E1002/1", play.Output);
                // In the fast-login exam 3 of 4 answers are right, and the report lists its three
                // topics.
                Assert.Contains("测验报告：完成测验 E1002：答对 3/4 题，认识动物、认识形状、认识声音", play.Output);
            }
        }
    }
}
