// Stand-ins for the Unity scenes: each set-up creates only the objects, components and field values that
// the scripts look up.
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using static Player.Build;

namespace Player
{
    static class Scenes
    {
        static void Scene(string name, System.Action setup)
        {
            if (!Engine.SceneOrder.Contains(name)) Engine.SceneOrder.Add(name);
            Engine.Scenes[name] = setup;
        }

        static T Menu<T>(GameObject parent, string name, float y, bool banner, bool sorted = false) where T : UILobbyMenu
        {
            var menu = Obj(name, parent, 0, y);
            Obj("Background", menu);
            Obj("Loading", menu).Add<UISprite>(s => s.spriteName = "loading");
            Obj("List", menu).Add<UIGrid>(g => { g.cellWidth = 170; g.cellHeight = 170; g.sorted = sorted; });
            return menu.With<T>(m => m.ShowBanner = banner);
        }

        static void Lobby()
        {
            Camera();
            var center = Obj("UI Root (2D)").Add<UIRoot>();
            center = Obj("Center", center).Add<UIAnchor>(a => a.side = UIAnchor.Side.Center);
            Obj("Background", center).Add<UIStretch>().Add<UITexture>().Add<UIBackground>(b => b.DefaultName = "LobbyBackground");
            var banner = Obj("Banner", center, -400, 200).Add<UITexture>().Add<UIBanner>();
            Obj("Loader", banner).Add<UISprite>(s => s.spriteName = "loading");
            var user = Obj("UserPic", center, -500, 300);
            // As in the prefabs, these materials are built with no shader, which this stub's
            // Material allows; each of Unity's Material constructors takes a shader, another
            // material or shader source.
            Obj("Girl", user).Add<UITexture>(t => t.material = new Material()).Add<UIGirlChildPhoto>();
            Obj("Boy", user).Add<UITexture>(t => t.material = new Material()).Add<UIBoyChildPhoto>();
            user.With<UIGetUserPic>(p => p.PlayerNick = Label(user, "Nickname"));
            var lobby = Obj("Lobby", center).Add<UILobby>();
            var ui = lobby.With<UILobby>();
            ui.StarPointNumber = Label(lobby, "StarPoint", "0", 400, 300);
            Button(lobby, "Recharge", lobby, "OnRechargeClick", "充值", 520, 300, 100, 60);
            ui.ScrollBarControler = Obj("ScrollBar", lobby, 600, 0).Add<UIScrollBar>().With<ScrollBarControler>(c => c.ScrollBar = c.GetComponent<UIScrollBar>());
            ui.ClassroomMenu = Menu<UIClassroomMenu>(lobby, "ClassroomMenu", 0, true);
            ui.ClassroomMenu.PTag = Obj("PTag", ui.ClassroomMenu.gameObject).transform;
            ui.ClassroomMenu.Pword = Label(ui.ClassroomMenu.gameObject, "Pword", "没有测验").gameObject;
            ui.ClassroomMenu.gameObject.Add<QuizManager>();
            ui.AppMenu = Menu<UIAppMenu>(lobby, "AppMenu", -600, true);
            ui.SongsMenu = Menu<UISongsMenu>(lobby, "SongsMenu", -1200, false);
            ui.StoriesMenu = Menu<UIStoriesMenu>(lobby, "StoriesMenu", -1800, false);
            ui.StoreMenu = Menu<UIStoreMenu>(lobby, "StoreMenu", -2400, false, true);
            ui.StoreMenu.NoProductSprite = Obj("NoProduct", ui.StoreMenu.gameObject).With<UISprite>(s => s.spriteName = "no_product");
            ui.StoreMenu.ScrollBar = ui.ScrollBarControler.ScrollBar;
            foreach (var menu in new UILobbyMenu[] { ui.ClassroomMenu, ui.AppMenu, ui.SongsMenu, ui.StoriesMenu, ui.StoreMenu })
            {
                var tab = Obj("Tab" + menu.name, lobby);
                var number = Obj("NewNumber", tab);
                Label(number, "Label");
                tab.With<UITabNewNumber>(t => { t.Content = menu.gameObject; t.NewNumber = number; });
            }
            var animals = Obj("Animals", center, 0, -300);
            animals.With<UIAniControl>(a => a.UISprite = new[] { "Ani_Bear1", "Ani_Bear2", "Ani_Bear3", "Ani_Rabbit1", "Ani_Rabbit2" }
                .Select(n => Obj(n, animals).Add<UISprite>()).ToArray());
            Button(center, "Photo", Obj("PhotoManager", center).Add<PhotoManager>(), "OnSelectPicture", "照片", 520, 220, 100, 60);
        }

        public static void Register()
        {
            Scene("Opening", () =>
            {
                Camera();
                Obj("UIOpening").Add<UIOpening>();
                var debug = Obj("UIDebug", null, -600, 340).Add<UIDebug>();
                Label(debug, "FPS").gameObject.Add<UIDebugFPS>();
                Label(debug, "Memory", "", 0, -20).gameObject.Add<UIDebugMemory>();
                Label(debug, "Ping", "", 0, -40).gameObject.Add<UIDebugPing>();
                Label(debug, "Version", "", 0, -60).gameObject.Add<UIDebugVersion>();
            });
            Scene("UnitTest", () =>
            {
                Camera();
                var main = Obj("UIUnitTestMain").Add<UIUnitTestMain>();
                foreach (var panel in new[] { typeof(UIUnitTestWWW), typeof(UIUnitTestAndroidHttpLoader), typeof(UIUnitTestAssetBundle), typeof(UIUnitTestMediaPlayer),
                    typeof(UIUnitTestMessageBox), typeof(UIUnitTestScreen), typeof(UIUnitTestWebView), typeof(UIUnitTestAppFilter), typeof(UIUnitTestCamerist),
                    typeof(UIUnitBDBinding), typeof(UIUnitTestRecharge) })
                    main.AddComponent(panel);
            });
            Scene("InitialTest", () => Obj("InitialTest").Add<InitialTest>());
            Scene("AppInitial", () =>
            {
                Camera();
                Obj("AppInitial").Add<UIInitialLoading>();
            });
            Scene("AccountSelect", () =>
            {
                Camera();
                Obj("Background").Add<UIStretch>().Add<UITexture>().Add<UIBackground>(b => b.DefaultName = "AccountSelectBackground");
                var root = Obj("UIAccountSelect").Add<UIAccountSelect>();
                Obj("ChildList", root, 0, 60).Add<UIChildList>();
                Button(root, "AddChildButton", root, "OnAddChildClick", "添加小孩", -200, -250);
                Button(root, "ParentCenterButton", root, "OnParentCenterClick", "家长中心", 200, -250);
                Obj("PlayerMoney").Add<PlayerMoney>();
            });
            Scene("ExperiencePretestReport", () => Obj("ExperiencePretestReport").Add<UIExperiencePretestReport>());
            Scene("Lobby", Lobby);
            Scene("Game_FakeMonkey", Games.FakeMonkey);
            Scene("Game_Valley", Games.Valley);
            Scene("Game_Boss", Games.Boss);
            Scene("Game_Combo", Games.Combo);
            Scene("Game_WaterBall", Games.WaterBall);
            Scene("Game_Rescue", Games.Rescue);
        }
    }
}
