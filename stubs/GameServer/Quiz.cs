// The server stand-in's quiz host: each mini game's questions by gameid (from data.json, with answer serials
// numbered in order), the QuizL{level} bundles of their pictures and sounds, and the score post, which is
// recorded and answered with the knowledge of the stages answered right that the child had not passed
// before, each crediting 20 star points to the child's account (refused, status 0, for a child no account
// holds); the child's pretests (chains of games on one set of questions), their result post (a star point a
// right answer, to the child's account), report and parent set-up pages.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        public JsonArray Scores { get { return Data["scores"].AsArray(); } }

        JsonObject Question(JsonNode stage, string gameid)
        {
            var q = stage.DeepClone().AsObject();
            int serial = 0;
            q["gameid"] = gameid;
            q["ans_serials"] = new JsonArray(stage["ans"].AsArray().Select(a => (JsonNode)(++serial)).ToArray());
            q["wrans_serials"] = new JsonArray(stage["wrans"].AsArray().Select(a => (JsonNode)(++serial)).ToArray());
            return q;
        }

        /// <summary>The names (without extension) and types of a quiz's pictures and sounds.</summary>
        static IEnumerable<string> Assets(JsonNode quiz)
        {
            foreach (var s in quiz["stages"].AsArray())
                foreach (var f in s["ques"].AsArray().Concat(s["ans"].AsArray()).Concat(s["wrans"].AsArray()).Append(s["qdsound"]).Select(n => (string)n))
                    if (f.EndsWith(".jpg")) yield return f.Substring(0, f.Length - 4) + " Texture2D";
                    else if (f.EndsWith(".mp3")) yield return f.Substring(0, f.Length - 4) + " AudioClip";
        }

        void QuizRoutes()
        {
            routes["ajax/MobileQuizData"] = req =>
            {
                var quiz = Data["quiz"][req["gameid"] ?? ""];
                if (quiz == null) return Reply.Json(new JsonObject { ["status"] = 0 });
                return Reply.Json(new JsonObject
                {
                    ["status"] = 1,
                    ["level"] = (int)quiz["level"],
                    ["sid"] = (int)quiz["sid"],
                    ["question"] = new JsonObject
                    {
                        ["token"] = "quiz-" + req["gameid"] + "-" + req["cid"],
                        ["ques"] = new JsonArray(quiz["stages"].AsArray().Select(s => (JsonNode)Question(s, req["gameid"])).ToArray())
                    }
                });
            };
            routes["ajax/MobileSendscore"] = req =>
            {
                var account = AccountOfChild(req["cid"]);
                if (account == null) return Reply.Json(new JsonObject { ["status"] = 0 });
                var data = JsonNode.Parse(req["data"] ?? "{}");
                var before = Knowledge(Scores.Where(s => (string)s["cid"] == req["cid"]).SelectMany(s => Right(s["data"])).ToList());
                var pass = Knowledge(Right(data)).Except(before).ToList();
                Scores.Add(new JsonObject { ["gameid"] = req["gameid"], ["cid"] = req["cid"], ["sid"] = req["sid"], ["data"] = data?.DeepClone() });
                account["starPoint"] = (int)account["starPoint"] + 20 * pass.Count;
                return Reply.Json(new JsonObject { ["status"] = 1, ["pass"] = new JsonArray(pass.Select(k => (JsonNode)k).ToArray()) });
            };
            routes["lobby/GetPreTest"] = req => Reply.Json(new JsonArray(Pretests.Where(e => (string)e["ChildID"] == req["ChildID"] && !(bool)e["taken"])
                .Select(e => (JsonNode)Exam(e)).ToArray()));
            routes["appwebview/SendScore"] = req =>
            {
                var exam = Pretests.FirstOrDefault(e => (string)e["ExamID"] == req["examid"] && Token(e) == req["access_token"] && !(bool)e["taken"]);
                if (exam == null) return Reply.Json(new JsonObject { ["data"] = new JsonObject() });
                var data = JsonNode.Parse(req["data"] ?? "{}");
                exam["taken"] = true;
                Scores.Add(new JsonObject { ["examid"] = req["examid"], ["cid"] = req["cid"], ["data"] = data?.DeepClone() });
                int right = Right(data).Count;
                var account = AccountOfChild((string)exam["ChildID"]);
                account["starPoint"] = (int)account["starPoint"] + right;
                return Reply.Json(new JsonObject { ["data"] = new JsonObject { ["Description"] = Result(exam, data), ["value"] = right } });
            };
            routes["appwebview/signup_parentsetup"] = req => Reply.Html(Page("家长设置：注册后保存测验 " + req["ExamID"] + " 的报告",
                LoginSuccess(AccountOfChild((string)Pretests.First(e => (string)e["ExamID"] == req["ExamID"])["ChildID"])), "注册并登录"));
        }

        JsonArray Pretests { get { return Data["pretests"].AsArray(); } }
        static string Token(JsonNode exam) { return "exam-" + exam["ExamID"] + "-" + exam["ChildID"]; }

        static List<string> Right(JsonNode data)
        {
            return (data?["result"]?.AsArray() ?? new JsonArray()).Where(r => (int)r["correct"] == 1).Select(r => (string)r["qid"]).ToList();
        }

        /// <summary>The knowledge of the stages answered right, each once.</summary>
        IEnumerable<string> Knowledge(List<string> right)
        {
            var stages = Data["quiz"].AsObject().SelectMany(q => q.Value["stages"].AsArray());
            return stages.Where(s => right.Contains((string)s["qid"])).Select(s => (string)s["knowledge"]).Distinct();
        }

        static string Result(JsonNode exam, JsonNode data)
        {
            return "完成测验 " + exam["ExamID"] + "：答对 " + Right(data).Count + "/" + (int)exam["stage"] * exam["games"].AsArray().Count + " 题";
        }

        /// <summary>A pretest as the app plays it: its games' scenes in order and, of each game, its first stage questions.</summary>
        JsonObject Exam(JsonNode exam)
        {
            int stage = (int)exam["stage"];
            var games = exam["games"].AsArray();
            return new JsonObject
            {
                ["ExamID"] = (string)exam["ExamID"],
                ["status"] = 1,
                ["stage"] = stage,
                ["bundle"] = (string)exam["bundle"],
                ["games"] = new JsonArray(games.Select(g => (JsonNode)(string)g["scene"]).ToArray()),
                ["question"] = new JsonObject
                {
                    ["token"] = Token(exam),
                    ["ques"] = new JsonArray(games.SelectMany(g => Data["quiz"][(string)g["gameid"]]["stages"].AsArray().Take(stage)
                        .Select(s => (JsonNode)Question(s, (string)g["gameid"]))).ToArray())
                }
            };
        }

        /// <summary>The report page of a taken pretest: its result and the knowledge answered right; signing in leads on.</summary>
        Reply PretestReport(Request req)
        {
            var examId = req.Path.Split('/').SkipWhile(p => p != "PretestReport").Skip(1).FirstOrDefault();
            var exam = Pretests.FirstOrDefault(e => (string)e["ExamID"] == examId);
            var score = Scores.LastOrDefault(s => (string)s["examid"] == examId);
            if (exam == null) return new Reply { Status = 404 };
            return Reply.Html(Page(score == null ? "测验 " + examId + " 还没有完成"
                : "测验报告：" + Result(exam, score["data"]) + "，" + string.Join("、", Knowledge(Right(score["data"]))), LoginSuccess(AccountOfChild((string)exam["ChildID"])), "登录"));
        }

        /// <summary>A QuizL{level} bundle: the pictures and sounds of the quizzes of that level.</summary>
        JsonArray QuizBundle(string name)
        {
            if (!name.StartsWith("QuizL")) return null;
            var level = name.Substring(5, name.Length - 5 - ".unity3d".Length);
            return new JsonArray(Data["quiz"].AsObject().Where(q => q.Value["level"].ToString() == level).SelectMany(q => Assets(q.Value)).Distinct().Select(a => (JsonNode)a).ToArray());
        }
    }
}
