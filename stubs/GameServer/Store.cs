// The server stand-in's store: a purchase by the account of its MemberID checks that account's balance
// against the product's price (star points, or its coins when the star price is 0), takes it off, adds the
// product's items to the account's owned list of their type and answers that list; the recharge page
// stands in for the billing service, whose orders are never paid here.
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        public JsonArray Purchases { get { return Data["purchases"].AsArray(); } }

        void StoreRoutes()
        {
            routes["lobby/UpdateParentDisplayList"] = req =>
            {
                var json = JsonNode.Parse(req["json"] ?? "{}");
                var product = Data["products"].AsArray().FirstOrDefault(p => (string)p["ProductID"] == (string)json["ProductID"]);
                var account = AccountOf((string)json["MemberID"]);
                if (product == null || account == null) return new Reply { Status = 404 };
                var lobby = account["lobby"];
                bool stars = (string)product["StartPrice"] != "0";
                string purse = stars ? "starPoint" : "ucoin";
                int price = int.Parse((string)product[stars ? "StartPrice" : "ProductPrice"]);
                if ((int)account[purse] < price) return Reply.Text("Not Enough StartPoint");
                account[purse] = (int)account[purse] - price;
                string type = (string)product["ItemType"];
                string owned = type == "song" ? "SongList" : type == "story" ? "StoryList" : "ClassroomList";
                var catalog = Data[type == "song" ? "songs" : type == "story" ? "stories" : "games"]?.AsArray() ?? new JsonArray();
                foreach (var id in ((string)product["ItemID"] + "," + (string)product["ItemIDList"]).Split(',').Where(i => i.Length > 0))
                    if (!lobby[owned].AsArray().Any(i => (string)i["ItemID"] == id))
                        lobby[owned].AsArray().Add(catalog.First(i => (string)i["ItemID"] == id).DeepClone());
                Purchases.Add(new JsonObject { ["MemberID"] = (string)json["MemberID"], ["ProductID"] = (string)product["ProductID"], ["Price"] = price, ["Purse"] = purse });
                return Reply.Json(lobby[owned].DeepClone());
            };
            routes["appwebview/how_to_earn"] = req => Reply.Html(Page("在乐学堂中完成知识点，就能赚取星点。", "uniwebview://close", "关闭"));
            routes["appwebview/starpoints_buy"] = req => Reply.Html(Page("购买星点（付款服务不在此，订单不会付款）",
                "uniwebview://OnReceiveRechargeFinishNotify?" + Query("orderId", (string)Data["billingOrder"]), "完成订单",
                "uniwebview://OnReceiveVIPFinishNotify?" + Query("star", "1"), "开通会员完成",
                "uniwebview://OnReceiveRechargeErrorNotify?" + Query("message", "支付失败，请稍后再试"), "支付出错",
                "uniwebview://close", "关闭"));
        }
    }
}
