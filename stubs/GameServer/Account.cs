// The server stand-in's account pages and endpoints: the sign-in page (the accounts of data.json, one of
// them in trial, and a fast-login pretest), each account's child list, the add-child, modify-child and
// register pages (whose forms carry the account and refuse a child without a nickname), the parent centre
// of the account signed in last (with a link for each message its app side takes), the billing query
// (always unpaid) and the star point balance.
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        JsonArray Accounts { get { return Data["accounts"].AsArray(); } }
        JsonNode signedIn;
        JsonNode AccountOf(string uid) { return Accounts.FirstOrDefault(a => (string)a["uid"] == uid); }
        JsonNode AccountOfChild(string cid) { return Accounts.FirstOrDefault(a => a["children"].AsArray().Any(c => (string)c["id"] == cid)) ?? Accounts[0]; }
        static string LoginSuccess(JsonNode account)
        {
            return "uniwebview://LoginSuccess?" + Query("uid", (string)account["uid"], "AccessToken", (string)account["AccessToken"], "IsInTrial", (string)account["IsInTrial"]);
        }
        /// <summary>A sign-in link for each account.</summary>
        string[] LoginLinks() { return Accounts.SelectMany(a => new[] { LoginSuccess(a), "登录：" + a["name"] }).ToArray(); }
        JsonNode Signed(Request req)
        {
            var account = AccountOf(req["uid"]);
            return account != null && (string)account["AccessToken"] == req["access_token"] ? account : null;
        }

        void AccountRoutes()
        {
            routes["appwebview/start"] = req =>
            {
                var fast = Pretests.First(e => (bool)e["fastlogin"]);
                return Reply.Html(Page("登录", LoginLinks().Concat(new[] {
                    "uniwebview://LobbyGame?" + Query("cid", (string)fast["ChildID"], "ExamID", (string)fast["ExamID"]), "体验测验" }).ToArray()));
            };
            routes["appwebview/home"] = req =>
            {
                signedIn = Signed(req);
                return signedIn != null ? Reply.Json(signedIn["children"].DeepClone()) : new Reply { Status = 401 };
            };
            routes["appwebview/setchildinfo"] = req => Reply.Html(Page("修改小孩资料" + req["note"],
                "setchildinfo/save?" + Query("childid", req["childid"], "nickname", "小红", "sex", "F"), "保存", "uniwebview://close", "取消"));
            routes["appwebview/setchildinfo/save"] = req =>
            {
                var child = Accounts.SelectMany(a => a["children"].AsArray()).FirstOrDefault(c => (string)c["id"] == req["childid"]);
                if (child == null) return new Reply { Status = 404 };
                if (string.IsNullOrEmpty(req["nickname"])) return Redirect("/appwebview/setchildinfo?" + Query("childid", req["childid"], "note", "：请填写昵称"));
                child["nickname"] = req["nickname"];
                child["sex"] = req["sex"];
                child["state"] = "N";
                return Redirect("uniwebview://close");
            };
            routes["appwebview/signup_childdata"] = req => Reply.Html(Page("添加小孩" + req["note"],
                "signup_childdata/save?" + Query("uid", req["uid"], "nickname", "小华", "sex", "F"), "保存", "uniwebview://close", "取消"));
            routes["appwebview/signup_childdata/save"] = req =>
            {
                var account = AccountOf(req["uid"]);
                if (account == null) return new Reply { Status = 404 };
                if (string.IsNullOrEmpty(req["nickname"])) return Redirect("/appwebview/signup_childdata?" + Query("uid", req["uid"], "note", "：请填写昵称"));
                int id = Accounts.SelectMany(a => a["children"].AsArray()).Select(c => int.Parse((string)c["id"])).DefaultIfEmpty(0).Max() + 1;
                account["children"].AsArray().Add(new JsonObject { ["id"] = id.ToString(), ["nickname"] = req["nickname"], ["sex"] = req["sex"], ["state"] = "N", ["photo"] = "" });
                return Redirect("uniwebview://close");
            };
            routes["appwebview/bindaccount"] = req => Reply.Html(Page("注册家长帐号", "bindaccount/save?" + Query("uid", req["uid"], "account", "parent@example"), "注册"));
            routes["appwebview/bindaccount/save"] = req =>
            {
                var account = AccountOf(req["uid"]);
                if (account == null) return new Reply { Status = 404 };
                account["IsInTrial"] = "0";
                return Redirect("uniwebview://RegisterSuccess");
            };
            routes["appwebview/menu"] = req =>
            {
                var account = signedIn ?? Accounts[0];
                var song = Lobby["SongList"][0];
                return Reply.Html(Page("家长中心：" + account["name"], new[] {
                    "uniwebview://refresh", "刷新星点",
                    "uniwebview://OnReceiveChildPhotoChangeNotify", "修改照片",
                    "uniwebview://OnReceiveParentSettingNotify?" + Query("data", Data["parentSetting"].ToJsonString()), "保存设置",
                    "uniwebview://OnReceivehomelockNotify?" + Query("kid", (string)account["children"][0]["id"], "password", "1234", "personal", "1"), "儿童锁屏",
                    "uniwebview://DownloadAndPlay?" + Query("itemId", (string)song["ItemID"], "url", (string)song["URL"], "type", "song"), "下载并播放",
                    "uniwebview://OnReceiveFileListNotify?" + Query("callback", "showFileList"), "下载中的文件",
                    "uniwebview://OnReceiveVersionNotify?" + Query("callback", "showVersion"), "版本",
                    "uniwebview://OnReceiveBillingFinishNotify?" + Query("orderId", (string)Data["billingOrder"]), "充值完成",
                    "uniwebview://OnReceiveCMBillingNotify?" + Query("orderId", (string)Data["billingOrder"]), "移动支付",
                    "uniwebview://OnReceiveLogoutSuccessNotify", "注销",
                    "uniwebview://close", "关闭" }.Concat(LoginLinks()).ToArray()));
            };
            routes["appbilling/query"] = req => Reply.Text("订单 " + req["orderId"] + " 未支付");
            routes["lobby/GetStarPoint"] = req => Reply.Json(new JsonObject { ["StarPoint"] = (int)Data["starPoint"], ["Ucoin"] = (int)Data["ucoin"] });
        }
    }
}
