// The mini games played through from their scenes: one wrong pick, then the right boards, stage after stage.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Also shared with AccountTests, which reads account data through Data.
    /// </summary>
    public class GameTests
    {
        /// <summary>The server stand-in's state.</summary>
        internal static JsonNode Data(Play play)
        {
            // Server is fetched from Player.Host and its public Data field is read by reflection.
            // The node returned is the live state, so reads made later see scores posted in
            // between.
            var server = play.Get("Player.Host", "Server");
            return (JsonNode)server.GetType().GetField("Data").GetValue(server);
        }

        /// <summary>Taps the boards (named PREFIX0..4) once the mask has been off a second, as a child would: one wrong pick first, then right ones, until the score is posted or the game leaves for the lobby.
        /// With no component given, the boards' component is the scene's game's.</summary>
        internal static void PlayThrough(Play play, string board, string component, Func<object, bool> isRight, float seconds = 400, int wrongs = 1)
        {
            // The order gives each scene its game number: the index plus one picks the default
            // board component, so Game_Rescue at index 3 uses G4_ansboard. A scene not in the list
            // gets -1 and therefore G0_ansboard.
            var scenes = new[] { "Game_FakeMonkey", "Game_Valley", "Game_Boss", "Game_Rescue", "Game_Combo", "Game_WaterBall" };
            // posted records how many scores already exist, so the loop ends when one more
            // appears, even when the test seeded earlier ones.
            int wrongDone = 0, open = 0, posted = Data(play)["scores"].AsArray().Count;
            // Steps of 0.5 seconds; the default 400 seconds allows up to 800 steps. The loop also
            // stops once the scene is Lobby, which happens when a score is refused.
            for (float t = 0; t < seconds && Data(play)["scores"].AsArray().Count == posted && play.Scene != "Lobby"; t += 0.5f)
            {
                play.Do("wait 0.5");
                // open counts checks in a row without a Mask, and any check that finds a Mask
                // resets it to 0.
                open = play.Has("Mask") ? 0 : open + 1;
                // Three clear checks in a row mean at least a second has passed since the mask was
                // last seen.
                if (open < 3) continue;
                // Only Ans0 to Ans4 that exist and whose collider is enabled count; each is paired
                // with isRight applied to its board component.
                var boards = Enumerable.Range(0, 5).Select(i => board + i).Where(n => play.Has(n) && Enabled(play.Component(n, "UnityEngine.Collider")))
                    .Select(n => (n, right: isRight(play.Component(n, component ?? "G" + (Array.IndexOf(scenes, play.Scene) + 1) + "_ansboard")))).ToList();
                // A wrong board is taken while fewer than wrongs have been tapped, otherwise the
                // first right one. With wrongs 0 only right boards are tapped; with 99 a wrong one
                // is taken whenever one is open.
                var pick = boards.FirstOrDefault(b => !b.right && wrongDone < wrongs);
                if (pick.n == null) pick = boards.FirstOrDefault(b => b.right);
                // With nothing open yet, the loop just waits another step.
                if (pick.n == null) continue;
                // Only wrong taps are counted, so right taps never use up the wrong allowance.
                wrongDone += pick.right ? 0 : 1;
                play.Do("tap " + pick.n);
            }
        }

        /// <summary>
        /// Both helpers read public fields, not properties, by reflection. Field casts to bool, so
        /// G4, whose rightorwrong is an int, passes its own test for 1.
        /// </summary>
        static bool Enabled(object collider) { return (bool)collider.GetType().GetField("enabled").GetValue(collider); }
        static bool Field(object board, string name) { return (bool)board.GetType().GetField(name).GetValue(board); }

        [Fact]
        public void G1IsPlayedThroughAndItsScorePosted()
        {
            // The pairs give uid 10001, its token and child 37: the signed-in state whose score
            // the server accepts.
            using (var play = new Play("Game_FakeMonkey", null, "uid", "10001", "AccessToken", "token-10001", "cid", "37"))
            {
                play.Do("wait 3");
                Assert.Contains("QuesTip: 题目说明:找出一样的水果", play.Output);
                PlayThrough(play, "Ans", "G1_ansboard", b => Field(b, "rightorwrong"));
                var score = Data(play)["scores"][0];
                Assert.Equal("XQG20002", (string)score["gameid"]);
                var result = score["data"]["result"].AsArray();
                Assert.Equal(new[] { "Q101", "Q102", "Q103", "Q104" }, result.Select(r => (string)r["qid"]));
                // Only the first question got the single wrong pick, so it alone is marked 0, with
                // one right and one wrong serial.
                Assert.Equal(new[] { 0, 1, 1, 1 }, result.Select(r => (int)r["correct"]));
                Assert.Single(result[0]["ans_serials"].AsArray());
                Assert.Single(result[0]["wrans_serials"].AsArray());
                play.Do("wait 3");
                Assert.Contains("NowledgeBoard(Clone)/Knowledge0/Text: ＜认识动物＞", play.Output);
                play.Do("wait 2", "tap gobackbtn");
                Assert.Equal("Lobby", play.Scene);
            }
        }
    
        /// <summary>Started with nobody signed in, the game posts its own default child, which no account holds.</summary>
        [Fact]
        public void AScoreOfAChildNoAccountHoldsIsRefusedAndTheGameGoesToTheLobby()
        {
            using (var play = new Play("Game_FakeMonkey"))
            {
                // wrongs 0 keeps every pick right; the loop ends because the refused score sends
                // the game to the lobby, not because a score was posted.
                PlayThrough(play, "Ans", "G1_ansboard", b => Field(b, "rightorwrong"), wrongs: 0);
                Assert.Equal("Lobby", play.Scene);
                Assert.Empty(Data(play)["scores"].AsArray());
            }
        }

        [Fact]
        public void AQuestionReplyWithoutJsonLeadsBackToTheLobby()
        {
            using (var play = new Play("Game_FakeMonkey"))
            {
                // Calls the reply handler of the scene's G1_getques directly with an empty body;
                // one second later the game must be back in the lobby.
                Play.Invoke(play.Call("UnityEngine.Object", "FindObjectOfType", play.Type("G1_getques")), "WaitResponse_Sendapppurchase", "");
                play.Do("wait 1");
                Assert.Equal("Lobby", play.Scene);
            }
        }

        [Fact]
        public void G2IsPlayedThroughAndItsScorePosted()
        {
            using (var play = new Play("Game_Valley", null, "uid", "10001", "AccessToken", "token-10001", "cid", "37"))
            {
                PlayThrough(play, "Ans", "G2_ansboard", b => Field(b, "rightorwrong"));
                var result = Data(play)["scores"][0]["data"]["result"].AsArray();
                Assert.Equal("XQG20003", (string)Data(play)["scores"][0]["gameid"]);
                Assert.Equal(new[] { "Q201", "Q202", "Q203" }, result.Select(r => (string)r["qid"]));
                Assert.Equal(new[] { 0, 1, 1 }, result.Select(r => (int)r["correct"]));
                Assert.Single(result[0]["wrans_serials"].AsArray());
            }
        }
    
        /// <summary>
        /// Builds a minimal score: one child id and one correct question. Both values are pasted
        /// into the JSON without escaping.
        /// </summary>
        static JsonNode Score(string cid, string qid) { return JsonNode.Parse("{\"cid\":\"" + cid + "\",\"data\":{\"result\":[{\"qid\":\"" + qid + "\",\"correct\":1}]}}"); }

        /// <summary>The child passed Q302 before (another child Q303): only Q303's knowledge is new, and its 20 stars reach the lobby.</summary>
        [Fact]
        public void G3IsPlayedThroughTheBossLosesAndOnlyNewKnowledgeIsCredited()
        {
            // Two seeded scores come first, so the game's own post is index 2 in the checks below.
            using (var play = new Play("Game_Boss", d => { d["scores"].AsArray().Add(Score("37", "Q302")); d["scores"].AsArray().Add(Score("38", "Q303")); },
                "uid", "10001", "AccessToken", "token-10001", "cid", "37"))
            {
                PlayThrough(play, "Ans", "G3_ansboard", b => Field(b, "rightorwrong"));
                var result = Data(play)["scores"][2]["data"]["result"].AsArray();
                Assert.Equal("XQG20001", (string)Data(play)["scores"][2]["gameid"]);
                Assert.Equal(new[] { "Q301", "Q302", "Q303" }, result.Select(r => (string)r["qid"]));
                Assert.Equal(new[] { 0, 1, 1 }, result.Select(r => (int)r["correct"]));
                Assert.Single(result[0]["wrans_serials"].AsArray());
                Assert.Contains("PlayerBlood: 500\n", play.Output);
                Assert.Contains("BossBlood: 0\n", play.Output);
                play.Do("wait 3");
                Assert.Contains("Knowledge0/Text: ＜认识天气＞", play.Output);
                // No second knowledge entry is shown, because Q302 was already passed by this
                // child.
                Assert.DoesNotContain("Knowledge1/Text: ＜", play.Output);
                // The account's star total after the game is 140, and the lobby label must show
                // the same number.
                Assert.Equal(140, (int)Data(play)["accounts"][0]["starPoint"]);
                play.Do("wait 3", "tap gobackbtn", "wait 2");
                Assert.Equal("140", play.Label("Lobby/StarPoint"));
            }
        }

        /// <summary>Takes Random.Range(min, max) as max - 1 while more than two values are left, else min: the shuffle swaps only the first two places.</summary>
        sealed class SwapFirstTwo : Random
        {
            /// <summary>
            /// Worked calls: Next(0, 3) returns 2, Next(1, 3) returns 1 and Next(0, 2) returns 0.
            /// </summary>
            public override int Next(int min, int max) { return max - min > 2 ? max - 1 : min; }
        }

        /// <summary>
        /// Looks the object up through Player.Host.Find, takes its Transform and reads position.x,
        /// all by reflection.
        /// </summary>
        static float X(Play play, string name)
        {
            var t = Play.Invoke(play.Call("Player.Host", "Find", name), "GetComponent", play.Type("UnityEngine.Transform"));
            var p = t.GetType().GetProperty("position").GetValue(t);
            return (float)p.GetType().GetField("x").GetValue(p);
        }

        /// <summary>Waits for the mask to come on (a stage's start, a strike, a stage's end) and to go off again.</summary>
        static void WaitForBoards(Play play)
        {
            // Each loop waits at most 40 half-seconds (20 s) and returns even if the mask never
            // shows or never clears, so the assertions that follow are what fail.
            for (int i = 0; i < 40 && !play.Has("Mask"); i++) play.Do("wait 0.5");
            for (int i = 0; i < 40 && play.Has("Mask"); i++) play.Do("wait 0.5");
        }

        [Fact]
        public void G3ShufflesThePlacesTheMonkeysJumpFrom()
        {
            using (var play = new Play("InitialTest", null, "uid", "10001", "AccessToken", "token-10001", "cid", "37"))
            {
                // The random source is replaced before Game_Boss loads, so the first shuffle is
                // already fixed.
                play.Set("UnityEngine.Random", "rng", new SwapFirstTwo());
                play.Call("Teleportation", "Goto", "Game_Boss");
                WaitForBoards(play);
                // The first stage puts Ans1 left of Ans0; after a tap and the next stage, the
                // boards are back in index order.
                Assert.True(X(play, "Ans1") < X(play, "Ans0") && X(play, "Ans0") < X(play, "Ans2"));
                play.Do("tap Ans0");
                WaitForBoards(play);
                Assert.True(X(play, "Ans0") < X(play, "Ans1") && X(play, "Ans1") < X(play, "Ans2"));
            }
        }

        /// <summary>Stages with two right answers (the first one by the test's data, the second as served): a wrong pick while a right
        /// monkey's rock flies still strikes and lifts the mask, and two quick right picks both hit the boss before the stage ends.</summary>
        [Fact]
        public void InG3EveryRockAndEveryStrikeCounts()
        {
            // Moves stage 0's first wrong answer into its right answers, so that stage has two
            // right boards.
            Action<JsonNode> twoRight = d =>
            {
                var stage = d["quiz"]["XQG20001"]["stages"][0];
                stage["ans"].AsArray().Add((string)stage["wrans"][0]);
                stage["wrans"].AsArray().RemoveAt(0);
            };
            using (var play = new Play("Game_Boss", twoRight, "uid", "10001", "AccessToken", "token-10001", "cid", "37"))
            {
                WaitForBoards(play);
                // Two taps with no wait between them test a wrong pick made while a right monkey's
                // rock is still in the air.
                play.Do("tap Ans0", "tap Ans2");
                WaitForBoards(play);
                Assert.Contains("PlayerBlood: 500\n", play.Output);
                // Each strike on the boss takes 300: one right pick brings 1200 to 900, and two
                // quick ones bring 900 to 300.
                Assert.Contains("BossBlood: 1200\n", play.Output);
                play.Do("tap Ans1");
                WaitForBoards(play);
                Assert.Contains("BossBlood: 900\n", play.Output);
                play.Do("tap Ans0", "tap Ans1", "wait 6");
                Assert.Contains("BossBlood: 300\n", play.Output);
            }
        }
    
        [Fact]
        public void InG3SixWrongPicksLetTheBossWinAndPostTheStagesPlayed()
        {
            using (var play = new Play("Game_Boss", null, "uid", "10001", "AccessToken", "token-10001", "cid", "37"))
            {
                // A wrong allowance of 99 means a wrong board is tapped whenever one is open, so
                // right picks come only when none is left.
                PlayThrough(play, "Ans", "G3_ansboard", b => Field(b, "rightorwrong"), 400, 99);
                Assert.Contains("PlayerBlood: 0\n", play.Output);
                Assert.Contains("BossBlood: 300\n", play.Output);
                Assert.DoesNotContain("BossBlood: 0\n", play.Output);
                var result = Data(play)["scores"][0]["data"]["result"].AsArray();
                Assert.Equal(new[] { "Q301", "Q302", "Q303" }, result.Select(r => (string)r["qid"]));
                Assert.True(result.All(r => (int)r["correct"] == 0));
                // Even a lost game posts a duration above zero.
                Assert.True((int)Data(play)["scores"][0]["data"]["duration"] > 0);
            }
        }

        /// <summary>With the game's sound question first: the replay buttons play its tip and its sound, and back leaves for the lobby.</summary>
        [Theory]
        [InlineData("Game_Valley", "XQG20003", "tip_Q202", "dog")]
        [InlineData("Game_Combo", "XQG20006", "tip_Q602", "drum")]
        [InlineData("Game_WaterBall", "XQG20005", "tip_Q502", "bird")]
        public void TheReplayButtonsPlayTheQuestionAndTheTipAndBackLeavesForTheLobby(string scene, string gameid, string tip, string question)
        {
            // Moves stage 1, the sound question, to the front so it is the first stage shown.
            Action<JsonNode> soundFirst = d =>
            {
                var stages = d["quiz"][gameid]["stages"].AsArray();
                var sound = stages[1];
                stages.RemoveAt(1);
                stages.Insert(0, sound);
            };
            using (var play = new Play(scene, soundFirst, "uid", "10001", "AccessToken", "token-10001", "cid", "37"))
            {
                WaitForBoards(play);
                play.Do("wait 2");
                // soundred replays the tip and soundboard replays the question's own sound.
                Assert.Contains("[audio] " + tip, play.Do("tap soundred"));
                Assert.Contains("[audio] " + question, play.Do("tap soundboard"));
                play.Do("tap btnback");
                Assert.Equal("Lobby", play.Scene);
            }
        }

        [Fact]
        public void G1PutsTheBoardsBeforeTheOpenDoorsWhereTheMonkeysAre()
        {
            using (var play = new Play("Game_FakeMonkey", null, "uid", "10001", "AccessToken", "token-10001", "cid", "37"))
            {
                play.Do("wait 3");
                var shown = play.Do("show");
                // Only Ans0 to Ans2 are checked here; Ans3 must not exist at all.
                foreach (var i in Enumerable.Range(0, 3))
                {
                    var board = Play.Invoke(play.Call("Player.Host", "Find", "Ans" + i), "GetComponent", play.Type("UnityEngine.Transform"));
                    // Reads the board's position twice through reflection and keeps only x.
                    var x = (float)board.GetType().GetProperty("position").GetValue(board).GetType().GetField("x").GetValue(board.GetType().GetProperty("position").GetValue(board));
                    Assert.Contains(new[] { -400f, -200f, 0f, 200f, 400f }, v => Math.Abs(v - x) < 1);
                    // A board's x gives its door number: x = -200 gives (−200 + 400) / 200 = 1, so
                    // GM1 must be present.
                    Assert.True(play.Has("GoodMonkeys/GM" + (int)Math.Round((x + 400) / 200)));
                }
                // Exactly three of the five doors have a monkey, one for each board.
                Assert.Equal(3, Enumerable.Range(0, 5).Count(i => play.Has("GoodMonkeys/GM" + i)));
                Assert.False(play.Has("Ans3"));
            }
        }
    
        [Theory]
        [InlineData("Game_Combo", "G5_ansboard", "XQG20006", "Q601,Q602,Q603")]
        [InlineData("Game_WaterBall", "G6_ansboard", "XQG20005", "Q501,Q502,Q503")]
        public void G5AndG6ArePlayedThroughAndTheirScoresPosted(string scene, string board, string gameid, string qids)
        {
            // Stage 1's qdsound is set to an empty string, and the game still has to play through.
            using (var play = new Play(scene, d => d["quiz"][gameid]["stages"][1]["qdsound"] = "", "uid", "10001", "AccessToken", "token-10001", "cid", "37"))
            {
                PlayThrough(play, "Ans", board, b => Field(b, "rightorwrong"));
                // The first qid is the first four characters, for example "Q601"; its tip has to
                // play exactly once.
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(play.Output, @"\[audio\] tip_" + qids.Substring(0, 4) + "\n"));
                var score = Data(play)["scores"][0];
                Assert.Equal(gameid, (string)score["gameid"]);
                Assert.Equal(qids.Split(','), score["data"]["result"].AsArray().Select(r => (string)r["qid"]));
                Assert.Equal(new[] { 0, 1, 1 }, score["data"]["result"].AsArray().Select(r => (int)r["correct"]));
                Assert.Single(score["data"]["result"][0]["wrans_serials"].AsArray());
                play.Do("wait 3");
                Assert.Contains("NowledgeBoard(Clone)/Knowledge0/Text: ＜", play.Output);
            }
        }
    
        [Fact]
        public void G4IsPlayedThroughAndItsScorePosted()
        {
            using (var play = new Play("Game_Rescue", null, "uid", "10001", "AccessToken", "token-10001", "cid", "37"))
            {
                // G4's rightorwrong is an int, and only the value 1 counts as right.
                PlayThrough(play, "Ans", "G4_ansboard", b => (int)b.GetType().GetField("rightorwrong").GetValue(b) == 1);
                var score = Data(play)["scores"][0];
                Assert.Equal("XQG20004", (string)score["gameid"]);
                Assert.Equal(new[] { "Q401", "Q402", "Q403" }, score["data"]["result"].AsArray().Select(r => (string)r["qid"]));
                Assert.Equal(new[] { 0, 1, 1 }, score["data"]["result"].AsArray().Select(r => (int)r["correct"]));
                Assert.Single(score["data"]["result"][0]["ans_serials"].AsArray());
                Assert.Single(score["data"]["result"][0]["wrans_serials"].AsArray());
            }
        }
    
        [Fact]
        public void AnEmptyRockBreaksWithoutCountingAndTheRocksComeBackForTheNextStage()
        {
            using (var play = new Play("Game_Rescue", null, "uid", "10001", "AccessToken", "token-10001", "cid", "37"))
            {
                play.Do("wait 4");
                // Reads the int kind of each board; the first stage is expected to show 1, 2 and
                // then three 0s.
                int Kind(int i) => (int)play.Component("Ans" + i, "G4_ansboard").GetType().GetField("rightorwrong").GetValue(play.Component("Ans" + i, "G4_ansboard"));
                Assert.Equal(new[] { 1, 2, 0, 0, 0 }, Enumerable.Range(0, 5).Select(Kind));
                // Ans4 is a 0 board: its rock breaks, but no fall motion plays.
                play.Do("tap Ans4", "wait 2");
                Assert.False(play.Has("Rock4"));
                Assert.DoesNotContain("Tarzan_motion_Fall", play.Output);
                // After the right board Ans0 and eight seconds, the next stage has brought back
                // both Rock4 and Rock0.
                play.Do("tap Ans0", "wait 8");
                Assert.True(play.Has("Rock4") && play.Has("Rock0"));
            }
        }

        [Fact]
        public void AG5TreeBelowTheScreenWrapsBackAbove()
        {
            using (var play = new Play("InitialTest"))
            {
                // Adds G5_treecontrol to a new object named Tree in an otherwise empty scene.
                var tree = play.Add("G5_treecontrol", "Tree");
                var t = tree.GetType().GetProperty("transform").GetValue(tree);
                var v = play.Type("UnityEngine.Vector3");
                // Set to y = -1300; after one 0.1 s step the tree must be at y = 1175.
                t.GetType().GetProperty("position").SetValue(t, Activator.CreateInstance(v, 0f, -1300f, 0f));
                play.Do("wait 0.1");
                var p = t.GetType().GetProperty("position").GetValue(t);
                Assert.Equal(1175f, (float)v.GetField("y").GetValue(p));
            }
        }

        [Fact]
        public void BackLeavesG4ForTheLobby()
        {
            using (var play = new Play("Game_Rescue", null, "uid", "10001", "AccessToken", "token-10001", "cid", "37"))
            {
                // After four seconds, back must leave G4 for the lobby.
                play.Do("wait 4", "tap btnback");
                Assert.Equal("Lobby", play.Scene);
            }
        }
    }
}
