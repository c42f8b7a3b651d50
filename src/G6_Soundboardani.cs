/*
 * Shows a voice-indicator animation that is loaded stopped and is then played or reset to its
 * first frame.
 */
using UnityEngine;
using LWF;

public class G6_Soundboardani : LWFObject 
{    
    private LWF.Movie voiceani;

    public G6_Soundboardani()
        : base()
    {
    }

    void Start()
    {
        // Passing null loaders before Load keeps this path from using the asset-bundle loaders
        // installed elsewhere.
        LWFObject.SetLoader(null, null, null);
        Load("FreeGames/UI_unity/UI_unity", "FreeGames/UI_unity/");
        voiceani = lwf.rootMovie.AttachMovie("UI_voiceani", "UI_voiceani", -1);
        voiceani.Stop();

    }

    public void voiceplay()
    {
        voiceani.Play();
    }

    public void voicestop()
    {
        // Stops the clip on frame 1, its resting look.
        voiceani.GotoAndStop(1);
    }

}
