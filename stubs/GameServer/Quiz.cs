// The server stand-in's quiz host: each mini game's questions by gameid (from data.json, with answer serials
// numbered in order), the QuizL{level} bundles of their pictures and sounds, and the score post, which is
// recorded and answered with the knowledge of the stages answered right.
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
                var data = JsonNode.Parse(req["data"] ?? "{}");
                Scores.Add(new JsonObject { ["gameid"] = req["gameid"], ["cid"] = req["cid"], ["sid"] = req["sid"], ["data"] = data?.DeepClone() });
                var stages = Data["quiz"].AsObject().SelectMany(q => q.Value["stages"].AsArray());
                var right = (data?["result"]?.AsArray() ?? new JsonArray()).Where(r => (int)r["correct"] == 1).Select(r => (string)r["qid"]).ToList();
                return Reply.Json(new JsonObject
                {
                    ["status"] = 1,
                    ["pass"] = new JsonArray(stages.Where(s => right.Contains((string)s["qid"])).Select(s => (JsonNode)(string)s["knowledge"]).ToArray())
                });
            };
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
