// The server stand-in's account pages and endpoints: the sign-in page (a fixed test account from
// data.json, and a fast-login pretest), the child list, the add-child, modify-child and register pages,
// the parent centre, the billing query (always unpaid) and the star point balance.
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        JsonObject Account { get { return Data["account"].AsObject(); } }
        JsonArray Children { get { return Data["children"].AsArray(); } }
        string LoginSuccess()
        {
            return "uniwebview://LoginSuccess?" + Query("uid", (string)Account["uid"], "AccessToken", (string)Account["AccessToken"], "IsInTrial", (string)Account["IsInTrial"]);
        }
        bool Signed(Request req) { return req["uid"] == (string)Account["uid"] && req["access_token"] == (string)Account["AccessToken"]; }

        void AccountRoutes()
        {
            routes["appwebview/start"] = req =>
            {
                var fast = Pretests.First(e => (bool)e["fastlogin"]);
                return Reply.Html(Page("登录：" + (string)Account["name"], LoginSuccess(), "登录",
                    "uniwebview://LobbyGame?" + Query("cid", (string)fast["ChildID"], "ExamID", (string)fast["ExamID"]), "体验测验"));
            };
            routes["appwebview/home"] = req => Signed(req) ? Reply.Json(Children.DeepClone()) : new Reply { Status = 401 };
            routes["appwebview/setchildinfo"] = req => Reply.Html(Page("修改小孩资料",
                "setchildinfo/save?" + Query("childid", req["childid"], "nickname", "小红", "sex", "F"), "保存", "uniwebview://close", "取消"));
            routes["appwebview/setchildinfo/save"] = req =>
            {
                var child = Children.FirstOrDefault(c => (string)c["id"] == req["childid"]);
                if (child == null) return new Reply { Status = 404 };
                child["nickname"] = req["nickname"];
                child["sex"] = req["sex"];
                child["state"] = "N";
                return Redirect("uniwebview://close");
            };
            routes["appwebview/signup_childdata"] = req => Reply.Html(Page("添加小孩",
                "signup_childdata/save?" + Query("nickname", "小华", "sex", "F"), "保存", "uniwebview://close", "取消"));
            routes["appwebview/signup_childdata/save"] = req =>
            {
                int id = Children.Select(c => int.Parse((string)c["id"])).DefaultIfEmpty(0).Max() + 1;
                Children.Add(new JsonObject { ["id"] = id.ToString(), ["nickname"] = req["nickname"], ["sex"] = req["sex"], ["state"] = "N", ["photo"] = "" });
                return Redirect("uniwebview://close");
            };
            routes["appwebview/bindaccount"] = req => Reply.Html(Page("注册家长帐号", "bindaccount/save?" + Query("account", "parent@example"), "注册"));
            routes["appwebview/bindaccount/save"] = req =>
            {
                Account["IsInTrial"] = "0";
                return Redirect("uniwebview://RegisterSuccess");
            };
            routes["appwebview/menu"] = req => Reply.Html(Page("家长中心",
                "uniwebview://refresh", "刷新星点",
                LoginSuccess(), "切换帐号",
                "uniwebview://OnReceiveChildPhotoChangeNotify", "修改照片",
                "uniwebview://OnReceiveParentSettingNotify?" + Query("data", Data["parentSetting"].ToJsonString()), "保存设置",
                "uniwebview://OnReceiveBillingFinishNotify?" + Query("orderId", (string)Data["billingOrder"]), "充值完成",
                "uniwebview://OnReceiveLogoutSuccessNotify", "注销",
                "uniwebview://close", "关闭"));
            routes["appbilling/query"] = req => Reply.Text("订单 " + req["orderId"] + " 未支付");
            routes["lobby/GetStarPoint"] = req => Reply.Json(new JsonObject { ["StarPoint"] = (int)Data["starPoint"], ["Ucoin"] = (int)Data["ucoin"] });
        }
    }
}
