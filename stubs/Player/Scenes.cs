// Stand-ins for the Unity scenes: each set-up creates only the objects, components and field values that
// the scripts look up.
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

        public static void Register()
        {
            Scene("Opening", () =>
            {
                Camera();
                Obj("UIOpening").Add<UIOpening>();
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
            Scene("Lobby", () => Camera());
        }
    }
}
