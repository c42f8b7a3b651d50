// The server stand-in's account pages and endpoints: the sign-in page (the accounts of data.json, one of
// them in trial, and a fast-login pretest), each account's child list, the add-child, modify-child and
// register pages (whose forms carry the account and refuse a child without a nickname or an account without
// its name), the parent centre of the account signed in last (with a link for each message its app side
// takes; refused when the last child list was), the billing query (always unpaid) and each account's star
// point balance.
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
        JsonNode AccountOfChild(string cid) { return Accounts.FirstOrDefault(a => a["children"].AsArray().Any(c => (string)c["id"] == cid)); }
        static string LoginSuccess(JsonNode account)
        {
            return "uniwebview://LoginSuccess?" + Query("uid", (string)account["uid"], "AccessToken", (string)account["AccessToken"], "IsInTrial", (string)account["IsInTrial"]);
        }
        /// <summary>A sign-in link for each account.</summary>
        string[] LoginLinks() { return Accounts.SelectMany(a => new[] { LoginSuccess(a), "登录：" + a["name"] }).ToArray(); }
        /// <summary>The link that starts the exam as a fast-login pretest, none without an exam.</summary>
        static string[] PretestLink(JsonNode exam, string text)
        {
            return exam == null ? new string[0] : new[] { "uniwebview://LobbyGame?" + Query("cid", (string)exam["ChildID"], "ExamID", (string)exam["ExamID"]), text };
        }
        JsonNode Signed(Request req)
        {
            var account = AccountOf(req["uid"]);
            return account != null && (string)account["AccessToken"] == req["access_token"] ? account : null;
        }

        void AccountRoutes()
        {
            routes["appwebview/start"] = req => Reply.Html(Page("登录", LoginLinks().Concat(PretestLink(Pretests.First(e => (bool)e["fastlogin"]), "体验测验")).ToArray()));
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
            routes["appwebview/bindaccount"] = req => Reply.Html(Page("注册家长帐号" + req["note"], "bindaccount/save?" + Query("uid", req["uid"], "account", "parent@example"), "注册"));
            routes["appwebview/bindaccount/save"] = req =>
            {
                var account = AccountOf(req["uid"]);
                if (account == null) return new Reply { Status = 404 };
                if (string.IsNullOrEmpty(req["account"])) return Redirect("/appwebview/bindaccount?" + Query("uid", req["uid"], "note", "：请填写帐号"));
                account["IsInTrial"] = "0";
                return Redirect("uniwebview://RegisterSuccess");
            };
            routes["appwebview/menu"] = req =>
            {
                var account = signedIn;
                if (account == null) return new Reply { Status = 401 };
                var song = account["lobby"]["SongList"][0];
                var exam = Pretests.FirstOrDefault(e => !(bool)e["taken"] && account["children"].AsArray().Any(c => (string)c["id"] == (string)e["ChildID"]));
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
                    "uniwebview://OnReceiveQuitNotify", "退出",
                    "uniwebview://close", "关闭" }.Concat(PretestLink(exam, "测验")).Concat(LoginLinks()).ToArray()));
            };
            routes["appbilling/query"] = req => Reply.Text("订单 " + req["orderId"] + " 未支付");
            routes["lobby/GetStarPoint"] = req =>
            {
                var account = AccountOf(req["MemberID"]);
                return account == null ? new Reply { Status = 404 } : Reply.Json(new JsonObject { ["StarPoint"] = (int)account["starPoint"], ["Ucoin"] = (int)account["ucoin"] });
            };
        }
    }
}
