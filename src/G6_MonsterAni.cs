/*
 * Animates one answer board's monster through LWF states loaded from asset bundles. Each state
 * clears depths 0 to 8 and attaches one clip. The question clip's frame callback pops in the
 * board's picture. The answer clips' callback holds the final pose and tells the main game the hit
 * is over, which lets the game move on.
 */
using System;
using UnityEngine;
using LWF;
public class G6_MonsterAni : LWFObject
{
    /// <summary>
    /// Attach depths per state; the right and wrong clips share depth 3, and all depths fall inside
    /// cleanall's range.
    /// </summary>
    private const int Monster_idle = 0;
    private const int Monster_getques = 1;
    private const int Monster_launchprepare = 2;
    private const int Monster_ans = 3;

    public G6_loadassetbundle G6_bundle;
    public G6_MonsterAni()
        : base()
    {
    }

    public void SetAni()
    {
        SetLoader();
        Load("WaterBall_Monster");
        MonsterIdle();
    }


    public void MonsterIdle()
    {
        cleanall();
        lwf.rootMovie.AttachMovie("Standby", "Standby", Monster_idle);
        lwf.SetFrameRate(20);
    }

    public void MonsterGetQues()
    {
        cleanall();
        lwf.rootMovie.AttachMovie("The_topic", "The_topic", Monster_getques,
            gotoAndStopCallback: testgetques);
    }

    void testgetques(LWF.Movie movie)
    {
        // When the clip reaches frame 17, it plays on from 18 and scales the parent board's
        // picture to full size over 0.2 seconds.
        if (movie.currentFrame == 17)
        {
            movie.GotoAndPlay(18);
            // The monster object must be a child of a G6_ansboard, or this lookup finds no
            // component.
            iTween.ScaleTo(this.gameObject.transform.parent.GetComponent<G6_ansboard>().picall, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easeType", iTween.EaseType.linear));
        }
    }

    public void MonsterAnsRight()
    {
        cleanall();
        lwf.rootMovie.AttachMovie("answer", "answer", Monster_ans,
            gotoAndStopCallback: testgetatk);

    }

    public void MonsterAnsRight2()
    {
        cleanall();
        lwf.rootMovie.AttachMovie("answer_02", "answer_02", Monster_ans,
            gotoAndStopCallback: testgetatk);

    }
    public void MonsterAnsWrong()
    {
        cleanall();
        lwf.rootMovie.AttachMovie("Wrong", "Wrong", Monster_ans,
            gotoAndStopCallback: testgetatk);

    }

    public void MonsterAnsWrong2()
    {
        cleanall();
        lwf.rootMovie.AttachMovie("Wrong_02", "Wrong_02", Monster_ans,
            gotoAndStopCallback: testgetatk);

    }


    void testgetatk(LWF.Movie movie)
    {
        // Holds the clip one frame before the end and reports through the static Maingameobject.
        // That field must be set, and clearalldata sets it to null.
        if (movie.currentFrame == movie.totalFrames)
        {
            movie.GotoAndStop(movie.totalFrames - 1);
            // This call is what lets MonsterGetAtkOver continue the game after a hit.
            G6_MainGame.Maingameobject.GetComponent<G6_MainGame>().MonsterGetAtkOver();

        }
    }
    UnityEngine.Object LoadFromAssetBundle(string name)
    {
        return G6_bundle.mResources[name];
    }
    private void cleanall()
    {
        for (int i = 0; i < 9; i++)
        {
            lwf.rootMovie.DetachMovie(i);
        }
    }
	/// <summary>
	/// Must run before Load; the data asset must be a TextAsset and the image asset a Texture2D.
	/// </summary>
	private void SetLoader()
	{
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
