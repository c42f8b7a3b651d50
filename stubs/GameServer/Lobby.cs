// The server stand-in's lobby: the display lists of the parent's account (games, apps, owned songs and
// stories, products still for sale, deleted items), one column of them by ColumnName, and the child's
// activity record.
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

        void LobbyRoutes()
        {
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
