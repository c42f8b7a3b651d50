/*
 * Plays a combo bomb LWF animation whose data and textures come from G5_loadassetbundle.mResources
 * rather than from Resources. The animation is set up lazily on the first playbomb and replayed
 * from frame 1 on each later call.
 */
using UnityEngine;
using LWF;

public class G5_Bombani : LWFObject {
	
	public G5_soundcontrol Soundcon;
	public G5_loadassetbundle G5_bundle;
	
	private LWF.Movie bomb;
	
	public void SetAni () {
		SetLoader();
        Load("Combo_bomb");
		// testbomb runs as the movie's frame handler so that playback stops on the last frame
		// instead of looping.
		bomb = lwf.rootMovie.AttachMovie("Combo_Bomb","Combo_Bomb",0,false,null,null,null,testbomb);
		bomb.Stop();
	}
	
	public void playbomb () {
		if(bomb == null){
			SetAni();
		}
		bomb.GotoAndPlay(1);
	}
	
	private void testbomb(LWF.Movie movie){
		if (movie.currentFrame == movie.totalFrames)
    	{
        	movie.Stop();
        }
	}
	
	 #region Load
    private Object LoadFromAssetBundle(string name)
    {
        return G5_bundle.mResources[name];
    }

    private void SetLoader()
    {
        // The loader delegates look assets up by name in the bundle dictionary. A missing name
        // throws KeyNotFoundException, and an asset of the wrong type fails its cast.
        SetLoader(
            delegate(string name) // for SWF Action

            {
                Debug.Log(name);
                return ((TextAsset)LoadFromAssetBundle(name)).bytes;
            },
            delegate(string name) // for background image

            {
                Debug.Log(name);
                return (Texture2D)LoadFromAssetBundle(name);
            },
            null);
    }
    #endregion
}
