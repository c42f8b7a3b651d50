/*
 * Loads the tree LWF asset in Awake and attaches the Boss_tree clip in Start, after the asset is
 * loaded. testtree stops the clip when it reaches its last frame.
 */
using UnityEngine;
using LWF;

public class G3_tree : LWFObject
{

    // Use this for initialization
    void Awake()
    {
        LWFObject.SetLoader(null, null, null);
        base.Load("FreeGames/tree/tree",
                 "FreeGames/tree/",
                string.Empty,
                0f,
                1f,
                0,
                null,
                true,
                null, null, null, null, null, null);

    }
    void Start()
    {
        lwf.rootMovie.AttachMovie("Boss_tree", 
            "Boss_tree", -1, 
            false,
            null, 
            null, 
            null, 
            testtree, 
            null, null);
    }

    void testtree(LWF.Movie movie)
    {
        if (movie.currentFrame == movie.totalFrames)
        {
            movie.Stop();
        }
    }

}
