// Stand-in for the LWF animation plug-in. No animation data exists here, so every movie has 120 frames and
// plays them at the LWF's frame rate (30 a second unless SetFrameRate), looping, calling its per-frame
// callback (gotoAndStopCallback) after each frame; load and postLoad run when a movie is attached, unload
// when it is detached. Load asks the data loader that SetLoader gave for the file's bytes.
// A movie attached at a depth that is taken replaces the one there; depth -1 is the top.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LWF
{
    public class Movie
    {
        public const int Frames = 120;
        public string name, attachName;
        public int depth;
        public float x, y;
        public int currentFrame = 1;
        public int totalFrames = Frames;
        bool playing = true, detached;
        Action<Movie> enterFrame, unload;
        readonly List<Movie> attached = new List<Movie>();

        public Movie AttachMovie(string linkageName, string attachName, int attachDepth = -1, bool reorder = false,
            Action<Movie> load = null, Action<Movie> postLoad = null, Action<Movie> unload = null,
            Action<Movie> gotoAndStopCallback = null, Action<Movie> update = null, Action<Movie> render = null)
        {
            if (attachDepth < 0) attachDepth = attached.Count == 0 ? 0 : attached.Max(m => m.depth) + 1;
            DetachMovie(attachDepth);
            var movie = new Movie { name = linkageName, attachName = attachName, depth = attachDepth, enterFrame = gotoAndStopCallback, unload = unload };
            attached.Add(movie);
            load?.Invoke(movie);
            postLoad?.Invoke(movie);
            return movie;
        }

        void Detach(Movie movie)
        {
            if (movie == null || !attached.Remove(movie)) return;
            movie.detached = true;
            movie.unload?.Invoke(movie);
        }
        public void DetachMovie(int depth) { Detach(attached.FirstOrDefault(m => m.depth == depth)); }
        public void DetachMovie(string attachName) { Detach(SearchAttachedMovie(attachName)); }
        public void DetachMovie(Movie movie) { Detach(movie); }
        public Movie SearchAttachedMovie(string attachName) { return attached.FirstOrDefault(m => m.attachName == attachName); }

        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void GotoAndStop(int frame) { currentFrame = Math.Max(1, Math.Min(totalFrames, frame)); playing = false; }
        public void GotoAndPlay(int frame) { currentFrame = Math.Max(1, Math.Min(totalFrames, frame)); playing = true; }

        internal void Step()
        {
            foreach (var m in attached.ToList()) if (!m.detached) m.Step();
            if (!playing || detached) return;
            currentFrame = currentFrame >= totalFrames ? 1 : currentFrame + 1;
            enterFrame?.Invoke(this);
        }
    }

    public class LWF
    {
        public readonly Movie rootMovie = new Movie { name = "_root", attachName = "_root" };
        float rate = 30, pending;
        public void SetFrameRate(int frameRate) { rate = frameRate; }
        internal void Exec(float seconds)
        {
            for (pending += seconds * rate; pending >= 1 - 1e-3f; pending -= 1) rootMovie.Step();
        }
    }
}

public class LWFObject : MonoBehaviour
{
    public LWF.LWF lwf;

    static Func<string, byte[]> dataLoader;

    /// <summary>The loaders of the LWF data and its textures (no texture is named by data that does not exist).</summary>
    public static void SetLoader(Func<string, byte[]> lwfDataLoader = null, Func<string, Texture2D> textureLoader = null, Action<Texture2D> textureUnloader = null)
    {
        dataLoader = lwfDataLoader;
    }

    public bool Load(string path, string texturePrefix = "", string fontPrefix = "", float zOffset = 0, float zRate = 1,
        int renderQueueOffset = 0, Camera renderCamera = null, bool autoUpdate = true, params object[] callbacks)
    {
        dataLoader?.Invoke(path);
        lwf = new LWF.LWF();
        return true;
    }

    /// <summary>Starts the LWF anew, with no movie attached.</summary>
    public void Init() { lwf = new LWF.LWF(); }

    void Update() { lwf?.Exec(Time.deltaTime); }
}
