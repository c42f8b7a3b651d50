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
        }
    }
}
