// The server stand-in's lobby: the display lists of the parent's account, found by its MemberID (games,
// apps, owned songs and stories, products still for sale, deleted items), one column of them by ColumnName,
// and the child's activity record.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        public JsonArray Activity { get { return Data["activity"].AsArray(); } }

        /// <summary>The products whose items the account does not own yet.</summary>
        JsonArray ForSale(JsonNode lobby)
        {
            var owned = lobby["SongList"].AsArray().Concat(lobby["StoryList"].AsArray()).Concat(lobby["ClassroomList"].AsArray()).Select(i => (string)i["ItemID"]).ToList();
            return new JsonArray(Data["products"].AsArray().Where(p => !((string)p["ItemID"] + "," + (string)p["ItemIDList"]).Split(',').Where(i => i.Length > 0).All(owned.Contains))
                .Select(p => p.DeepClone()).ToArray());
        }

        /// <summary>A video of the lobby's items or a file of the download list: movieSize bytes made from its name, the asked range of them.</summary>
        Reply Movie(Request req)
        {
            var file = req.Path.Substring(req.Path.LastIndexOf('/') + 1);
            var name = file.Substring(file.IndexOf('_') + 1);
            bool known = Accounts.SelectMany(a => a["lobby"]["SongList"].AsArray().Concat(a["lobby"]["StoryList"].AsArray())).Concat(Data["songs"].AsArray()).Concat(Data["stories"].AsArray())
                .Any(i => ((string)i["URL"]).EndsWith("/" + name)) || Data["downloads"].AsArray().Any(d => (string)d == req.Path);
            if (!known) return new Reply { Status = 404 };
            int size = (int)Data["movieSize"];
            // The body is the file name and ';' repeated and cut to movieSize bytes, so it has the
            // length that was asked for, but it is not MP4 data even though it is sent as
            // video/mp4.
            var all = System.Text.Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat(file + ";", size / (file.Length + 1) + 1))).Take(size).ToArray();
            var m = System.Text.RegularExpressions.Regex.Match(req.Range ?? "", @"bytes=(\d+)-(\d*)");
            if (!m.Success) return new Reply { Type = "video/mp4", Body = all };
            int from = int.Parse(m.Groups[1].Value), to = Math.Min(size - 1, m.Groups[2].Value.Length > 0 ? int.Parse(m.Groups[2].Value) : size - 1);
            return new Reply { Status = 206, Type = "video/mp4", Body = all.Skip(from).Take(to - from + 1).ToArray(), ContentRange = "bytes " + from + "-" + to + "/" + size };
        }

        void LobbyRoutes()
        {
            routes["lobby/RemoveDeletedList"] = req =>
            {
                var param = JsonNode.Parse(req["params"] ?? "{}");
                var account = AccountOf((string)param["MemberID"]);
                if (account == null) return new Reply { Status = 404 };
                var item = (string)param["ItemID"];
                var deleted = account["lobby"]["DeletedSongAndStoryList"].AsArray();
                foreach (var d in deleted.Where(d => (string)d == item).ToList()) deleted.Remove(d);
                return Reply.Json(new JsonObject { ["result"] = 1 });
            };
            routes["lobby/GetParentDisplayListAll"] = req =>
            {
                var account = AccountOf(req["MemberID"]);
                if (account == null) return new Reply { Status = 404 };
                var all = account["lobby"].DeepClone().AsObject();
                all["PurchaseList"] = ForSale(account["lobby"]);
                return Reply.Json(all);
            };
            routes["lobby/GetParentDisplayList"] = req =>
            {
                var json = JsonNode.Parse(req["json"] ?? "{}");
                var account = AccountOf((string)json["MemberID"]);
                if (account == null) return new Reply { Status = 404 };
                var column = json["ColumnName"]?.ToString();
                var key = column == "AppListID" ? "AppList" : column == "QuizGameListID" ? "ClassroomList" : column == "SongListID" ? "SongList" : column == "StoryListID" ? "StoryList" : null;
                return key == null ? Reply.Json(new JsonArray()) : Reply.Json(account["lobby"][key].DeepClone());
            };
            routes["lobby/ActRecord"] = req =>
            {
                Activity.Add(new JsonObject { ["ChildID"] = req["ChildID"], ["ItemID"] = req["ItemID"], ["Type"] = req["Type"] });
                return Reply.Json(new JsonObject { ["result"] = 1 });
            };
        }
    }
}
