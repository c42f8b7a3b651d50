/*
 * Drives the cannon's LWF animation states. SetAni installs asset-bundle loaders, loads the cannon
 * data and starts idle. Each state method first detaches whatever sits at depths 0 to 8, then
 * attaches one clip, so only one state shows at a time.
 */
using System;
using UnityEngine;
using LWF;


public class G6_CanonAni : LWFObject
{
    /// <summary>
    /// Attach depth of each state; all of them lie inside the 0 to 8 range that cleanall detaches.
    /// </summary>
    private const int Canon_Idle = 0;
    private const int Canon_Ready = 1;
    private const int Canon_launchprepare = 2;
    private const int Canon_atk = 3;

    public G6_soundcontrol Soundcon;
    public G6_loadassetbundle G6_bundle;
    public G6_CanonAni()
        : base()
    {
    }

    public void SetAni()
    {
        SetLoader();
        Load("WaterBall_Canon");
        CanonIdle();
    }

    public void CanonIdle()
    {
        cleanall();
        lwf.rootMovie.AttachMovie("Monster_Standby", "Monster_Standby", Canon_Idle);
        lwf.SetFrameRate(20);
    }

    public void CanonReady()
    {
        cleanall();
        lwf.rootMovie.AttachMovie("Ready", "Ready", Canon_Ready, 
            gotoAndStopCallback: testready);
    }

    void testready(LWF.Movie movie)
    {
        // Loops the clip's tail: with 60 frames, reaching frame 57 jumps back to frame 49 and
        // plays on.
        if (movie.currentFrame == movie.totalFrames - 3)
        {
            movie.GotoAndPlay(49);
        }
    }

    public void CanonLaunchPrepare()
    {
        cleanall();
        LWF.Movie movie;
        movie = lwf.rootMovie.AttachMovie("Launch_preparation", "Launch_preparation", Canon_launchprepare,
            gotoAndStopCallback: testlaunchprepare);
        movie.GotoAndPlay(2);
    }

    void testlaunchprepare(LWF.Movie movie)
    {
        // On the last frame, steps back one frame and stops, holding the pose until CanonAtk
        // replaces it.
        if (movie.currentFrame == movie.totalFrames)
        {
            movie.GotoAndStop(movie.totalFrames - 1);
        }
    }

    public void CanonAtk()
    {
        cleanall();
        lwf.rootMovie.AttachMovie("Monster_attack", "Monster_attack", Canon_atk);
    }



    private void cleanall()
    {
        for (int i = 0; i < 9; i++)
        {
            lwf.rootMovie.DetachMovie(i);
        }
    }
    UnityEngine.Object LoadFromAssetBundle(string name)
    {
        return G6_bundle.mResources[name];
    }

    private void SetLoader()
    {
        // Must run before Load. The first loader returns raw data bytes, so that asset must be a
        // TextAsset; the second returns a Texture2D.
        LWFObject.SetLoader(
            name => {
                Debug.Log(name);
                return (LoadFromAssetBundle(name) as TextAsset).bytes;
            },
            name =>
            {
                Debug.Log(name);
                return LoadFromAssetBundle(name) as Texture2D;
            }
            
        );
    }

}
