// The server stand-in's lobby: the display lists of the parent's account (games, apps, owned songs and
// stories, products still for sale, deleted items), one column of them by ColumnName, and the child's
// activity record.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        JsonObject Lobby { get { return Data["lobby"].AsObject(); } }
        public JsonArray Activity = new JsonArray();

        /// <summary>The products whose items the account does not own yet.</summary>
        JsonArray ForSale()
        {
            var owned = Lobby["SongList"].AsArray().Concat(Lobby["StoryList"].AsArray()).Concat(Lobby["ClassroomList"].AsArray()).Select(i => (string)i["ItemID"]).ToList();
            return new JsonArray(Data["products"].AsArray().Where(p => !((string)p["ItemID"] + "," + (string)p["ItemIDList"]).Split(',').Where(i => i.Length > 0).All(owned.Contains))
                .Select(p => p.DeepClone()).ToArray());
        }

        /// <summary>A video of the lobby's items or a file of the download list: movieSize bytes made from its name, the asked range of them.</summary>
        Reply Movie(Request req)
        {
            var file = req.Path.Substring(req.Path.LastIndexOf('/') + 1);
            var name = file.Substring(file.IndexOf('_') + 1);
            bool known = Lobby["SongList"].AsArray().Concat(Lobby["StoryList"].AsArray()).Concat(Data["songs"].AsArray()).Concat(Data["stories"].AsArray())
                .Any(i => ((string)i["URL"]).EndsWith("/" + name)) || Data["downloads"].AsArray().Any(d => (string)d == req.Path);
            if (!known) return new Reply { Status = 404 };
            int size = (int)Data["movieSize"];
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
                var item = (string)JsonNode.Parse(req["params"] ?? "{}")["ItemID"];
                var deleted = Lobby["DeletedSongAndStoryList"].AsArray();
                foreach (var d in deleted.Where(d => (string)d == item).ToList()) deleted.Remove(d);
                return Reply.Json(new JsonObject { ["result"] = 1 });
            };
            routes["lobby/GetParentDisplayListAll"] = req =>
            {
                var all = Lobby.DeepClone().AsObject();
                all["PurchaseList"] = ForSale();
                return Reply.Json(all);
            };
            routes["lobby/GetParentDisplayList"] = req =>
            {
                var column = JsonNode.Parse(req["json"] ?? "{}")["ColumnName"]?.ToString();
                var key = column == "AppListID" ? "AppList" : column == "QuizGameListID" ? "ClassroomList" : column == "SongListID" ? "SongList" : column == "StoryListID" ? "StoryList" : null;
                return key == null ? Reply.Json(new JsonArray()) : Reply.Json(Lobby[key].DeepClone());
            };
            routes["lobby/ActRecord"] = req =>
            {
                Activity.Add(new JsonObject { ["ChildID"] = req["ChildID"], ["ItemID"] = req["ItemID"], ["Type"] = req["Type"] });
                return Reply.Json(new JsonObject { ["result"] = 1 });
            };
        }
    }
}
