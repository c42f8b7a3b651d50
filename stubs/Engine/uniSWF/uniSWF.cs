// Stand-in for the uniSWF plug-in (Flash clips). No clip data exists here: a clip has 400 frames, plays one a
// frame on the simulated clock, looping; a frame label starts at frame 1. The resource loader keeps the
// asset bundles it is given.
using System.Collections.Generic;
using UnityEngine;

namespace pumpkin.display
{
    public class MovieClip
    {
        public int currentFrame = 1;
        public int totalFrames = 400;
        public bool isPlaying { get; private set; }
        public string label { get; private set; }

        public void gotoAndPlay(string frameLabel) { label = frameLabel; currentFrame = 1; isPlaying = true; }
        public void gotoAndPlay(int frame) { currentFrame = Mathf.Max(1, frame); isPlaying = true; }
        public void stop() { isPlaying = false; }
        internal void Step() { if (isPlaying) currentFrame = currentFrame >= totalFrames ? 1 : currentFrame + 1; }
    }
}

namespace pumpkin.swf
{
    public class BuiltinResourceLoader
    {
        internal readonly List<AssetBundle> bundles = new List<AssetBundle>();
        public void addAssetBundle(AssetBundle bundle) { bundles.Add(bundle); }
    }

    public static class MovieClipPlayer
    {
        public static BuiltinResourceLoader rootResourceLoader = new BuiltinResourceLoader();
    }
}

namespace pumpkin.events
{
    internal static class Namespace { }
}

public class MovieClipBehaviour : MonoBehaviour
{
    public pumpkin.display.MovieClip movieClip = new pumpkin.display.MovieClip();
    void Update() { movieClip.Step(); }
}
