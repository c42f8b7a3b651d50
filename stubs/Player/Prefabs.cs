// Stand-ins for the Unity prefabs that Resources.Load finds by path: each set-up creates only the
// objects, components and field values that the scripts look up, with blank placeholder art.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using static Player.Build;

namespace Player
{
    static class Prefabs
    {
        static void Prefab(string path, Func<GameObject> make) { Engine.Prefabs[path] = make; }

        static GameObject MessageBox()
        {
            var box = Obj("UIMessageBox").Add<UIMessageBox>();
            Obj("Bar", box, 0, -120).Add<UIGrid>(g => g.cellWidth = 220).Add<UIMessageBoxBar>();
            Button(box, "Close", box, "OnReceiveCloseClichNotify", "X", 300, 150, 60, 60);
            return box;
        }

        static GameObject Text(string name)
        {
            var g = Obj(name);
            Label(g, "Label");
            return g;
        }

        /// <summary>A lobby menu item: tappable once its icon is loaded, with its picture, name and new tag.</summary>
        static GameObject Item(string name, string newTag = null)
        {
            var item = Obj(name).Add<BoxCollider>(c => { c.size = new Vector3(150, 150, 1); c.enabled = false; }).Add<UIButtonMessage>(m => m.functionName = "OnClick");
            Obj("ImageTexture", item).Add<UITexture>();
            Obj("BG", item).Add<UISprite>(s => s.spriteName = "item_bg");
            Obj("LoadingCircle", item).Add<UISprite>(s => s.spriteName = "loading");
            Label(item, "Name");
            Obj("NewTag", item).Add<UISprite>(s => s.spriteName = "new");
            if (newTag != null) item.Add<UINewTag>(t => t.Type = newTag);
            return item;
        }

        static GameObject Movie(string name, string newTag)
        {
            var item = Item(name, newTag);
            item.With<UIFileName>(f => f.FileLabel = Label(item, "filename"));
            Obj("Deleted", item).SetActive(false);
            var loading = Obj("LoadingObject", item);
            Label(loading, "Loadingtext");
            Obj("DownloadBar", loading).Add<UISprite>(s => s.spriteName = "bar");
            Obj("DownloadPause", loading).Add<UISprite>(s => s.spriteName = "pause");
            loading.SetActive(false);
            return item;
        }

        /// <summary>A CUI kit window: a message, OK, cancel and close buttons that tween the box shut first.</summary>
        static GameObject CuiBox<T>(string name) where T : CUIMessageBox
        {
            var root = Obj(name).Add<CUIWindow>();
            var box = Obj("MessageBox", root);
            Label(box, "2Message");
            Button(box, "3OK", root, "OnOKTweenEnd", "确定", 100, -100);
            Button(box, "4Cancel", root, "OnCancelTweenEnd", "取消", -100, -100);
            Button(box, "1Close", root, "OnCloseTweenEnd", "X", 250, 150, 60, 60);
            return root.Add<T>();
        }

        public static void Register()
        {
            Prefab("UISound/MusicAndSound", () => Obj("MusicAndSound").Add<AudioSource>(a => a.loop = true));
            Prefab("Portal/UISelectServer", () =>
            {
                var root = Obj("UISelectServer").Add<UISelectServer>();
                Button(root, "Dev", root, "DevServer", "Dev", 0, 150);
                Button(root, "QA", root, "QAServer", "QA", 0, 0);
                Button(root, "Demo", root, "DemoServer", "Demo", 0, -150);
                return root;
            });
            Prefab("WWW/UIAlert", () =>
            {
                var alert = Obj("UIAlert");
                Obj("LoadingPanel", alert).Add<UILoadingPanel>();
                Obj("MessagePanel", alert).Add<UIMessagePanel>();
                Obj("ToastPanel", alert).Add<UIToastPanel>();
                return alert;
            });
            Prefab("WWW/UIMessageBox", MessageBox);
            Prefab("WWW/UILargeMessageBox", MessageBox);
            Prefab("WWW/UIMessageBoxTextContent", () => Text("UIMessageBoxTextContent"));
            Prefab("WWW/UIMessageBoxButton", () => Button(null, "UIMessageBoxButton", null, "OnReceiveClickNotify", ""));
            Prefab("WWW/UIWwwLoading", () => Text("UIWwwLoading"));
            Prefab("WWW/UIWwwLoaderToast", () =>
            {
                var toast = Text("UIWwwLoaderToast").Add<UIWwwLoaderToast>();
                toast.With<TweenPosition>(t => { t.duration = 2; t.eventReceiver = toast; t.callWhenFinished = "OnTweenFinished"; });
                return toast;
            });
            Prefab("Teleportation/InitLoading", () =>
            {
                var root = Obj("InitLoading");
                Label(root, "Percent", "0%", 0, -40).gameObject.Add<UITeleportationNotifition>();
                Obj("Bar", root).Add<UISprite>(s => s.spriteName = "bar").Add<UITeleportationProgreesBar>().transform.localScale = new Vector3(400, 20, 1);
                return root;
            });
            Prefab("Teleportation/Loading", () => Text("Loading"));
            Prefab("AssetBundle/Prefab/Child", () =>
            {
                var child = Obj("Child");
                Button(child, "Card", null, null, "", 0, 0, 200, 200).Add<UIButtonMessage>();
                // The textures get a Material built with no shader, which this stub's Material
                // allows; each of Unity's Material constructors takes a shader, another material
                // or shader source.
                Obj("Girl", child).Add<UITexture>(t => t.material = new Material()).Add<UIGirlChildPhoto>();
                Obj("Boy", child).Add<UITexture>(t => t.material = new Material()).Add<UIBoyChildPhoto>();
                return child;
            });
            Prefab("ChildLock/ChildLock", () =>
            {
                var gate = Obj("ChildLock");
                var control = gate.With<ChildLockControl>();
                control.Question = Label(gate, "Question", "", 0, 200);
                control.Answer = Label(gate, "Answer", "", 0, 120);
                for (int i = 0; i < 10; i++) Button(gate, "Digit" + i, gate, "OnDigitClick", i.ToString(), (i % 5 - 2) * 120, i < 5 ? 0 : -100, 100, 80);
                Button(gate, "Close", gate, "CloseBoard", "X", 300, 250, 60, 60);
                return gate;
            });
            Prefab("AddStarAni", () =>
            {
                var ani = Obj("AddStarAni");
                ani.With<AnimationStar>(a => { a.Count = Label(ani, "Count"); a.Vip = Obj("Vip", ani); });
                return ani;
            });
            Prefab("AssetBundle/UIContentItem/ClassroomItemPrefab", () => Item("ClassroomItem", LobbyMenuItemStorage.Classroom).Add<UIClassroomsort>());
            Prefab("AssetBundle/UIContentItem/PreTestItemPrefab", () =>
            {
                var item = Item("PreTestItem", LobbyMenuItemStorage.Classroom).Add<UIClassroomsort>();
                Label(item, "GameID");
                return item;
            });
            Prefab("AssetBundle/UIContentItem/PreTestButton", () => Button(null, "PreTestButton", null, null, "测验", 0, 0, 150, 150).Add<UIButtonMessage>());
            Prefab("AssetBundle/UIContentItem/AppItemPrefab", () => Item("AppItem"));
            Prefab("AssetBundle/UIContentItem/SongItemPrefab", () => Movie("SongItem", LobbyMenuItemStorage.Song));
            Prefab("AssetBundle/UIContentItem/StoryItemPrefab", () => Movie("StoryItem", LobbyMenuItemStorage.Story));
            Prefab("AssetBundle/UIContentItem/StoreItemPrefab", () =>
            {
                var item = Item("StoreItem", LobbyMenuItemStorage.Store);
                Label(item, "Price");
                return item;
            });
            foreach (var kind in new[] { "Song", "Story" })
            {
                Prefab("AssetBundle/UIContentItem/" + kind + "PlayAllBtnPrefab", () => Button(null, kind + "PlayAll", null, null, "全部播放", 0, 0, 150, 150).Add<UIButtonMessage>().Add<UISprite>(s => s.spriteName = "play_all"));
                Prefab("AssetBundle/UIContentItem/" + kind + "AddBtnPrefab", () => Button(null, kind + "Add", null, null, "添加", 0, 0, 150, 150).Add<UIButtonMessage>().Add<UISprite>(s => s.spriteName = "add"));
                Prefab("AssetBundle/UIContentItem/" + kind + "Tag", () => Text(kind + "Tag"));
            }
            Prefab("ScenePageData/UICommon/UIConnect", () => Obj("UIConnect").Add<UISprite>(s => s.spriteName = "plane"));
            Prefab("AssetBundle/Prefab/UIAntiAddict", () =>
            {
                var box = Obj("UIAntiAddict").Add<UIAntiAddict>();
                Label(box, "Message", "休息一下吧！");
                Button(box, "OK", box, "OnOkClick", "确定", 0, -100);
                return box;
            });
            Prefab("AssetBundle/Prefab/UIMessageBox", () => CuiBox<CUIMessageBox>("UIMessageBox"));
            Prefab("AssetBundle/Prefab/UIRechargeMessageBox", () => CuiBox<CUIMessageBox>("UIRechargeMessageBox"));
            Prefab("AssetBundle/Prefab/UIPurchaseBuyingMessageBox", () =>
            {
                var root = CuiBox<CUIPurchaseBuyingMessageBox>("UIPurchaseBuyingMessageBox");
                var box = root.transform.Find("MessageBox").gameObject;
                Obj("5Star", box).Add<UISprite>();
                Obj("6Star", box).Add<UISprite>();
                var waiting = Obj("Waiting", root);
                waiting.SetActive(false);
                root.With<CUIPurchaseBuyingMessageBox>(b => b.Waiting = waiting);
                return root;
            });
            Prefab("AssetBundle/Prefab/UIPackageDetailBox", () =>
            {
                var root = Obj("UIPackageDetailBox").Add<CUIWindow>();
                var window = Obj("Window", root);
                Obj("Star", Obj("4Star", window)).Add<UISprite>();
                root.With<CUIPackageDetailBox>(b =>
                {
                    b.Window = window;
                    b.Price = Label(window, "Price");
                    b.List = Obj("List", window).Add<UIDraggablePanel>().With<UIGrid>(g => g.cellWidth = 400);
                    b.DraggablePanel = b.List.GetComponent<UIDraggablePanel>();
                    b.PointList = Obj("Points", window, 0, -200).With<UIGrid>(g => g.cellWidth = 25);
                    b.ScrollBar = Obj("ScrollBar", window).With<UIScrollBar>();
                });
                Button(window, "OK", root, "OnOKTweenEnd", "确定", 0, -250);
                Button(window, "X", root, "OnXClick", "X", 300, 250, 60, 60);
                return root;
            });
            Prefab("AssetBundle/Prefab/PackageDetailPic", () => Item("PackageDetailPic"));
            Prefab("AssetBundle/Prefab/Point", () => Obj("Point").Add<UISprite>(s => s.spriteName = "Page_0"));
            Prefab("AssetBundle/Prefab/UIStarPointReward", () =>
            {
                var root = Obj("UIStarPointReward").Add<CUIWindow>();
                root.With<UIStarPointReward>(r => r.MessageLabel = Label(root, "Message"));
                return root;
            });
            Prefab("AssetBundle/Prefab/UISelectPicture", () =>
            {
                var root = Obj("UISelectPicture").Add<CUIWindow>();
                var window = Obj("Window", root);
                GameObject Choice(string name, string function, float y)
                {
                    var b = Button(window, name, root, function, "", 0, y);
                    b.With<UIButton>(u => u.tweenTarget = Obj("Background", b).With<UISprite>().gameObject);
                    return b;
                }
                root.With<UISelectPicture>(p =>
                {
                    p.Window = window;
                    p.TitleLabel = Label(window, "Title", "更换背景", 0, 200);
                    p.AlbumButton = Choice("Album", "OnAlbumButtonClick", 100).GetComponent<UIButtonMessage>();
                    p.AlbumLabel = p.AlbumButton.GetComponentInChildren<UILabel>();
                    p.CameraButton = Choice("Camera", "OnCameraButtonClick", 0).GetComponent<UIButtonMessage>();
                    p.CameraLabel = p.CameraButton.GetComponentInChildren<UILabel>();
                    p.DefaultLabel = Choice("Default", "OnDefaultButtonClick", -100).GetComponentInChildren<UILabel>();
                });
                Button(window, "Cancel", root, "OnCancelClick", "X", 250, 200, 60, 60);
                return root;
            });
            Prefab("WWW/UIMessageBoxTextLeftContent", () => Text("UIMessageBoxTextLeftContent"));
            Prefab("NowledgeBoard", () =>
            {
                var board = Obj("NowledgeBoard");
                board.transform.localPosition = new Vector3(0, 0, -80);
                board.With<KnowledgeBoard>(k =>
                {
                    k.KnowledgeOB = Enumerable.Range(0, 3).Select(i => Obj("Knowledge" + i, board)).ToArray();
                    foreach (var o in k.KnowledgeOB) o.transform.localScale = Vector3.zero;
                    k.Knowledgetxt = k.KnowledgeOB.Select(o => Label(o, "Text")).ToArray();
                    k.StarOB = Obj("Star", board);
                    k.StarNumOB = Obj("StarNum", board);
                    k.StarNum = Label(k.StarNumOB, "Label", "0");
                    k.StarParticle = Obj("Particle", board).With<ParticleSystem>();
                    k.titlesound = (AudioClip)Placeholder.Make(typeof(AudioClip), "Knowledge_title");
                    k.starsound = (AudioClip)Placeholder.Make(typeof(AudioClip), "Knowledge_star");
                    k.allsoundsource = Obj("Sound", board).With<AudioSource>(a => a.playOnAwake = false);
                });
                var back = Obj("gobackbtn", board, 0, -200).Add<BoxCollider>(c => c.size = new Vector3(200, 80, 1));
                back.transform.localPosition = new Vector3(0, -200, -10);
                return board;
            });
            Prefab("SuccessBoard", () =>
            {
                var board = Obj("SuccessBoard");
                board.transform.localPosition = new Vector3(0, 0, -80);
                board.With<QuizSuccessBoard>(q =>
                {
                    q.Contenttext = Label(board, "Content");
                    q.StarNum = Obj("StarNum", board).With<TextMesh>();
                    q.StarPart = Obj("StarPart", board).With<ParticleSystem>();
                });
                Obj("gobackbtn", board, 0, -200).Add<BoxCollider>(c => c.size = new Vector3(200, 80, 1)).transform.localPosition = new Vector3(0, -200, -10);
                return board;
            });
            Prefab("FreeGames/PretestTitle", () =>
            {
                var title = Obj("PretestTitle");
                title.With<QuiizTitle>(q => q.Title = Label(title, "Title", "测验开始", -2000, 0).gameObject);
                return title;
            });
            Prefab("G5_BG", () =>
            {
                var bg = Obj("G5_BG");
                var trees = Obj("Alltree", bg);
                for (int i = 0; i < 3; i++) Obj("Tree" + i, trees, -440 + 440 * i, -825 * i);
                return bg;
            });
            Prefab("bg", () =>
            {
                var bg = Obj("bg");
                Obj("moutain_1", bg, 0, 30);
                Obj("moutain_2", bg, 0, 850);
                return bg;
            });
            Prefab("TA_Eagle", () =>
            {
                var eagle = Obj("TA_Eagle", null, -600, -300);
                Obj("TA", eagle).Add<MovieClipBehaviour>();
                return eagle;
            });
            foreach (var clip in new[] { "MonkeyAni", "RockBombAni", "Bombani" }) Prefab(clip, () => Obj(clip).Add<MovieClipBehaviour>());
            Prefab("UITecth", () =>
            {
                var teach = Obj("UITecth").Add<UIGrid>().Add<UITeach>();
                for (int i = 1; i <= 4; i++) Obj("Page" + i, teach).Add<UITexture>(t => t.mainTexture = Art("Teach/teach" + i));
                return teach;
            });
        }
    }
}
