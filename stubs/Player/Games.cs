// Stand-ins for the mini games' scenes: each set-up creates the objects, field values, blank pictures and
// named placeholder clips that the game's scripts look up.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using static Player.Build;

namespace Player
{
    static class Games
    {
        static AudioClip Clip(string name) { return (AudioClip)Placeholder.Make(typeof(AudioClip), name); }
        static AudioSource Source(GameObject parent, string name) { return Obj(name, parent).With<AudioSource>(a => a.playOnAwake = false); }
        static GameObject Box(GameObject g, float w, float h) { g.With<BoxCollider>(c => c.size = new Vector3(w, h, 1)); return g; }
        static GameObject At(GameObject g, float z) { var p = g.transform.localPosition; g.transform.localPosition = new Vector3(p.x, p.y, z); return g; }
        static T[] Many<T>(GameObject parent, string name, int count, Func<int, Vector3> place, Action<GameObject> more = null) where T : Component
        {
            return Enumerable.Range(0, count).Select(i =>
            {
                var g = Obj(name + i, parent);
                g.transform.localPosition = place(i);
                more?.Invoke(g);
                return g.With<T>();
            }).ToArray();
        }
        static MeshRenderer Picture(GameObject parent, string name) { return Obj(name, parent).With<MeshRenderer>(); }

        /// <summary>What every game has: the camera, the loading bar that starts the game, the score board, the mask, the back and replay buttons.</summary>
        static GameObject Common(string start, out GameLoadbar bar, out GameObject mask, out GameObject camera)
        {
            camera = Camera();
            // Behind what the games place nearest (-300), and within tap reach of the farthest (1000).
            camera.transform.position = new Vector3(0, 0, -500);
            var main = Obj("MainGame");
            var loading = Obj("Loading", camera, 0, 0);
            bar = Obj("loadingbar", loading).With<GameLoadbar>();
            bar.sendobject = main;
            bar.functionname = start;
            bar.FirstTimeLabel = Label(loading, "FirstTime", "第一次下载需要一点时间");
            var score = Obj("ScoreBoard");
            var star = Engine.Asset(() => Obj("Star"));
            star.With<ScoreBoardStar>(s => { s.Star = Obj("Light", s.gameObject); s.Star.transform.localScale = Vector3.zero; });
            score.With<ScoreBoardSet>(s => s.starori = star);
            mask = At(Box(Obj("Mask"), 1280, 720), -50);
            At(Box(Obj("btnback", null, -600, 320), 80, 60), -60);
            return main;
        }

        static GameFeedBack FeedBack(GameObject camera)
        {
            var feedback = Obj("FeedBack").With<GameFeedBack>();
            feedback.FeedBackAni = new[] { 1, 2 }.Select(i => Engine.Asset(() => Obj("FeedBackAni" + i).Add<Animation>())).ToArray();
            feedback.FeedBackWord = Engine.Asset(() => Obj("FeedBackWord").Add<Animation>());
            feedback.Main_Camera = camera.transform;
            feedback.AllSound = Enumerable.Range(1, 7).Select(i => Clip("FeedBackWord0" + i)).ToArray();
            feedback.SoundSource = Source(feedback.gameObject, "Source");
            return feedback;
        }

        static readonly string[] Sounds = { "SFX_Click", "SFX_Wrong", "SFX_Qin", "BGM_Winner" };

        static void Set(object target, string field, object value) { target.GetType().GetField(field)?.SetValue(target, value); }

        /// <summary>A game's sound control: its sources, the clips that its game plays by name (the shared ones and those given), and the replay buttons (soundboard, soundred).</summary>
        static T Sound<T>(GameObject main, out GameObject voice, params string[] clips) where T : Component
        {
            var sound = Obj("Sound").With<T>();
            foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(AudioSource))) f.SetValue(sound, Source(sound.gameObject, f.Name));
            Set(sound, "AllClip", Sounds.Concat(clips).Select(Clip).ToArray());
            Set(sound, "bgmusic", Clip("bgmusic"));
            Set(sound, "btnred", At(Box(Obj("soundred", null, 560, 320), 80, 60), -60));
            Set(sound, "btnyellow", Obj("soundyellow", null, 560, 320));
            voice = At(Box(Obj("soundboard"), 120, 120), -10);
            return sound;
        }

        /// <summary>A game's question bar: pictures, tip and text labels, the voice block.</summary>
        static T Question<T>(object sound, object assets, GameObject voice) where T : Component
        {
            var quesbar = Obj("quesbar", null, 0, -600);
            var q = Obj("Question").With<T>();
            var pics = Enumerable.Range(0, 3).Select(i => Obj("QuesPic" + i, quesbar).transform).ToArray();
            Set(q, "quespic", pics);
            Set(q, "quesren", pics.Select(t => t.gameObject.With<MeshRenderer>()).ToArray<Renderer>());
            Set(q, "questip", Label(quesbar, "QuesTip"));
            Set(q, "questxt", Label(quesbar, "QuesText"));
            Set(q, "quesbar", quesbar);
            Set(q, "voiceblock", voice);
            Set(q, "Soundcon", sound);
            Set(q, "Assetresource", assets);
            return q;
        }

        /// <summary>Five answer boards tagged "ans", each with its picture and text under PicAll.</summary>
        static GameObject[] Boards<T>(GameObject parent, Func<int, Vector3> place, Action<GameObject, T> more = null, int count = 5) where T : Component
        {
            return Enumerable.Range(0, count).Select(i =>
            {
                var b = Box(Obj("Ans" + i, parent), 150, 150);
                b.transform.localPosition = place(i);
                b.tag = "ans";
                var board = b.With<T>();
                var all = Obj("PicAll", b);
                Set(board, "boardid", i);
                Set(board, "picall", all);
                Set(board, "pic", Picture(all, "Pic"));
                Set(board, typeof(T).GetField("Anstext") != null ? "Anstext" : "Label", Label(all, "Text"));
                more?.Invoke(b, board);
                return b;
            }).ToArray();
        }

        public static void FakeMonkey()
        {
            var main = Common("Startgame", out var bar, out var mask, out var camera);
            var game = main.With<G1_MainGame>();
            var assets = main.With<G1_loadassetbundle>(l => l.loadbar = bar);
            main.Add<G1_getques>().Add<QuizSendData>();
            game.Mask = mask;
            game.FeedBackControl = FeedBack(camera);

            var sound = Sound<G1_soundcontrol>(main, out var voice, "SFX_StarMove", "SFX_Memory_321", "Shampoo_motion_Attack", "Stone_motion_Hit", "Gun_motion_Attack", "Showerheads_motion_Attack");
            sound.G1bgmusic = Clip("G1_bgmusic");
            main.With<G1_Btncontrol>(b => b.soundcon = sound);
            sound.SBcon = voice.With<G1_Soundboardani>();
            var ques = Question<G1_quescontrol>(sound, assets, voice);
            game.quesbar = ques.questip.transform.parent.gameObject;
            game.Qcon = ques;

            var boards = Obj("ansboard", null, 0, 400);
            game.ansboard = boards;
            game.Anscon = Obj("Answers").With<G1_anscontrol>(a =>
            {
                a.allans = Boards<G1_ansboard>(boards, i => new Vector3(-400 + 200 * i, 0, 0));
                a.Assetresource = assets;
            });
            var doors = Obj("Doors");
            game.Doorcon = doors.With<G1_Doorcontrol>(d => d.doorani = Many<G1_Doorani>(doors, "Door", 5, i => new Vector3(-400 + 200 * i, 100, 10)));
            game.Gmcon = Many<G1_Gmani>(Obj("GoodMonkeys"), "GM", 5, i => new Vector3(-400 + 200 * i, 100, 5));
            game.Bmcon = Many<G1_Bmani>(Obj("BadMonkeys"), "BM", 5, i => new Vector3(-400 + 200 * i, 100, 5));
            game.Taizan = Obj("Taizan", null, -800, -150);
            game.TAanimation = game.Taizan.With<G1_TAani>(t => t.Soundcon = sound);
            var weapon = Obj("Weapon", null, 0, -250);
            game.Wpcon = weapon.With<G1_weaponcontrol>(w => { w.weapon = Enumerable.Range(0, 4).Select(i => Obj("Weapon" + i, weapon)).ToArray(); w.circle = Obj("Circle", weapon).transform; });
            var balls = Obj("LightBalls");
            game.Lbcon = balls.With<G1_lightball>(l =>
            {
                l.lightballs = Enumerable.Range(0, 3).Select(i => Obj("LightBall" + i, balls, -200 + 200 * i, 0)).ToArray();
                Transform[] Path(int i) { return new[] { Obj("Path" + i + "a", balls, -300, 250).transform, Obj("Path" + i + "b", balls, -560, 300).transform }; }
                l.path1 = Path(1);
                l.path2 = Path(2);
                l.path3 = Path(3);
            });
            game.SoundCon = sound;
            game.wincon = Obj("TAwin").With<G1_TAwin>();
            game.Assetcn = assets;
            game.Bancon = Obj("Banana", null, -560, 300).With<G1_Banani>();
            game.Bananum = Label(game.Bancon.gameObject, "Count", "0");
            game.FScon = Obj("FullScreen").With<G1_FullScreen>(f => f.Soundcon = sound);
            game.PicMaskCon = Many<G1_PicMaskAni>(Obj("PicMasks"), "PicMask", 5, i => new Vector3(-400 + 200 * i, 400, -5));
            game.CountCon = Obj("CountDown").With<G1_CountDownAni>();
        }

        public static void Valley()
        {
            var main = Common("Startgame", out var bar, out var mask, out var camera);
            var game = main.With<G2_MainGame>();
            var assets = main.With<G2_loadassetbundle>(l => l.loadbar = bar);
            main.Add<G2_getques>().Add<QuizSendData>();
            game.Mask = mask;
            game.FeedBackControl = FeedBack(camera);
            game.Assetcn = assets;

            var sound = game.Soundcon = Sound<G2_soundcontrol>(main, out var voice, "SFX_StarMove", "SFX_Combo", "Tarzan_motion_Jump", "Tarzan_motion_Fall");
            main.With<G2_Btncontrol>(b => b.soundcon = sound);
            sound.SBcon = voice.With<G2_Soundboardani>();
            game.Qcon = Question<G2_quescontrol>(sound, assets, voice);

            var boards = Obj("ansboard");
            game.Anscon = Obj("Answers").With<G2_anscontrol>(a =>
            {
                a.allans = Boards<G2_ansboard>(boards, i => new Vector3(-200 + 100 * i, 0, 0), (b, x) => x.rope = Obj("Rope", b, 0, 150).transform);
                a.Assetresource = assets;
                a.wrongpic = Obj("WrongPic");
                a.startrope = Obj("StartRope", null, -430, 150);
                a.endrope = Obj("EndRope", null, 436, 1290);
            });
            game.Taizan = Obj("Taizan", null, -430, 0);
            game.TAcon = game.Taizan.With<G2_TAani>(t => t.Soundcon = sound);
            game.Wincon = Obj("Win").With<G2_winani>();
            game.CLcon = Obj("ClearStage").With<G2_clearstageani>();
            game.bg1 = Obj("bg1");
            game.bg2 = Obj("bg2", null, 1225, 0);
            game.leftvalley = Obj("LeftValley", null, -500, -200);
            game.rightvalley = Obj("RightValley", null, 1000, -200);
        }

        public static void Boss()
        {
            var main = Common("Startgame", out var bar, out var mask, out var camera);
            var game = main.With<G3_MainGame>();
            var assets = main.With<G3_loadassetbundle>(l => l.loadbar = bar);
            main.Add<G3_getques>();
            game.Mask = mask;
            game.FeedBackControl = FeedBack(camera);
            game.Assetcn = assets;

            var sound = game.Soundcon = Sound<G3_soundcontrol>(main, out var voice, "GoodMonkey_motion_Jump");
            sound.Monsoundsource = Enumerable.Range(0, 5).Select(i => Source(sound.gameObject, "Monkey" + i)).ToArray();
            sound.g3bgmusic = Clip("G3_bgmusic");
            main.With<G3_Btncontrol>(b => b.soundcon = sound);
            sound.SBcon = voice.With<G3_Soundboardani>();
            game.Qcon = Question<G3_quescontrol>(sound, assets, voice);

            var wrong = Obj("WrongPic");
            wrong.transform.localScale = new Vector3(0, 0, 1);
            var boards = Obj("ansboard");
            game.allans = Boards<G3_ansboard>(boards, i => new Vector3(-500 + 250 * i, -500, 0), (b, x) =>
            {
                x.thismon = Obj("Monkey", b).With<G3_monkeyani>();
                x.wrongpic = wrong;
                b.With<G3_monjump>(j => { j.monkeyi = x.boardid; j.Soundcon = sound; });
            });
            var ui = Obj("UI");
            game.UIcon = ui.With<G3_UIcon>(u =>
            {
                u.leftone = Obj("Player", ui, -500, 300).transform;
                u.rightone = Obj("BossHP", ui, 300, 300).transform;
                u.playerbloodtxt = Obj("PlayerBlood", u.leftone.gameObject).With<TextMesh>();
                u.bossbloodtxt = Obj("BossBlood", u.rightone.gameObject).With<TextMesh>();
                u.playerpic = Obj("PlayerBar", u.leftone.gameObject).With<exSprite>();
                u.bosspic = Obj("BossBar", u.rightone.gameObject).With<exSprite>();
            });
            game.Bosscon = Obj("Boss", null, 0, 200).With<G3_bossani>(b => b.boscon = game.UIcon);
            game.Atkcon = Obj("BossAttack").With<G3_attackani>();
            game.TAcon = Obj("Taizan", null, -450, -150).With<G3_Taiani>();
            Obj("Tree", null, 0, 100).Add<G3_tree>();
        }
    

        public static void Combo()
        {
            var main = Common("Startgame", out var bar, out var mask, out var camera);
            var game = main.With<G5_MainGame>(g => g.Mask = mask);
            var assets = main.With<G5_loadassetbundle>(l => l.loadbar = bar);
            main.Add<G5_getques>().Add<QuizSendData>();
            game.FeedBackControl = FeedBack(camera);
            game.Assetcn = assets;
            game.Loadbar = bar;
            var sound = game.Soundcon = Sound<G5_soundcontrol>(main, out var voice, "SFX_Combo", "Bomb_motion_Bomb", "GoodMonkey_motion_Attack");
            sound.SBcon = voice.With<G5_Soundboardani>();
            main.With<G5_Btncontrol>(b => b.soundcon = sound);
            game.Qcon = Question<G5_quescontrol>(sound, assets, voice);
            game.Allansboard = Obj("ansboard");
            game.Anscon = Obj("Answers").With<G5_anscontrol>(a =>
            {
                a.allans = Boards<G5_ansboard>(game.Allansboard, i => new Vector3(-300 + 150 * i, 0, 500));
                a.Assetresource = assets;
                a.Bomb = Enumerable.Range(0, 5).Select(i => Obj("Bomb" + i).With<G5_Bombani>(b => { b.Soundcon = sound; b.G5_bundle = assets; }).gameObject).ToArray();
            });
            game.Taizan = Obj("Taizan", null, -440, -80);
            game.TAcon = game.Taizan.With<G5_TAani>(t => { t.Soundcon = sound; t.G5_bundle = assets; });
            game.Wincon = Obj("TAwin").With<G5_TAwin>();
            game.BOcon = Obj("Bomb").With<G5_Bombani>(b => { b.Soundcon = sound; b.G5_bundle = assets; });
        }

        public static void WaterBall()
        {
            var main = Common("Startgame", out var bar, out var mask, out var camera);
            var game = main.With<G6_MainGame>(g => g.Mask = mask);
            var assets = main.With<G6_loadassetbundle>(l => l.loadbar = bar);
            main.Add<G6_getques>().Add<QuizSendData>();
            game.FeedBackControl = FeedBack(camera);
            game.Assetcn = assets;
            game.Loadbar = bar;
            var sound = game.Soundcon = Sound<G6_soundcontrol>(main, out var voice, "SFX_Combo", "WaterBall_fill", "WaterBall_beatk", "Boss_motion_Attack");
            sound.SBcon = voice.With<G6_Soundboardani>();
            main.With<G6_Btncontrol>(b => b.soundcon = sound);
            game.Qcon = Question<G6_quescontrol>(sound, assets, voice);
            game.Allansboard = Obj("ansboard");
            game.Anscon = game.Allansboard.With<G6_anscontrol>(a =>
            {
                a.allans = Boards<G6_ansboard>(game.Allansboard, i => new Vector3(-100 + 100 * i, 0, 1000),
                    (b, board) => board.MonsterAni = Obj("Monster", b).With<G6_MonsterAni>(m => m.G6_bundle = assets));
                a.MonAniCon = a.allans.Select(b => b.GetComponent<G6_ansboard>().MonsterAni).ToArray();
                a.Assetresource = assets;
            });
            game.CanonOB = Obj("Canon", null, -450, -200);
            game.WaterBallOB = Obj("WaterBall", game.CanonOB).Add<MeshRenderer>(r => r.enabled = false);
            game.CanonCon = game.CanonOB.With<G6_CanonAni>(c => { c.Soundcon = sound; c.G6_bundle = assets; });
            game.CanonBaseCon = Obj("CanonBase", null, -450, -220).With<G6_CanonBaseAni>(c => c.G6_bundle = assets);
            game.Taizan = Obj("Taizan", null, -550, -200);
            game.TaAniCon = game.Taizan.With<G6_TaAni>(t => t.G6_bundle = assets);
            game.BGPic = Obj("BG").With<G6_BG>(b => b.G6_bundle = assets);
            game.NSAniCon = Obj("NextStage").With<G6_NextStageAni>();
            game.WinCon = Obj("TAwin").With<G6_TAwin>();
        }
    

        public static void Rescue()
        {
            var main = Common("Startgame", out var bar, out var mask, out var camera);
            var game = main.With<G4_MainGame>(g => g.Mask = mask);
            var assets = main.With<G4_loadassetbundle>(l => l.loadbar = bar);
            main.Add<G4_getques>().Add<QuizSendData>();
            game.FeedBackControl = FeedBack(camera);
            game.Assetcn = assets;
            game.loadingbar = bar;
            var sound = game.Soundcon = Sound<G4_soundcontrol>(main, out var voice, "SFX_Combo", "Bomb_motion_Bomb", "Stone_motion_Broken", "Tarzan_motion_Fall");
            sound.SBcon = voice.With<G4_soundboardani>();
            main.With<G4_Btncontrol>(b => b.soundcon = sound);
            game.Qcon = Question<G4_quescontrol>(sound, assets, voice);
            game.ansboard_move = Obj("ansboard");
            game.Anscon = Obj("Answers").With<G4_anscontrol>(a =>
            {
                a.allans = Enumerable.Range(0, 5).Select(i => Obj("Rock" + i, game.ansboard_move, -400 + 200 * i, i % 2 == 0 ? 0 : 150)).ToArray()
                    .Select((rock, i) => { var b = Boards<G4_ansboard>(rock, j => Vector3.zero, null, 1)[0]; b.name = "Ans" + i; return b; }).ToArray();
                a.Assetresource = assets;
            });
            game.TAwinCon = Obj("TAwin").With<G4_TAwin>();
        }
    }
}
