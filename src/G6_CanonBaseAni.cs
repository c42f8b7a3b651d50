/*
 * Plays the cannon's rotating base as one LWF clip that is attached once, stopped, and then only
 * played or stopped. The main game plays it while the cannon turns toward a target and stops it
 * when the turn ends.
 */
using System;
using UnityEngine;
using LWF;

public class G6_CanonBaseAni : LWFObject 
{
    public G6_loadassetbundle G6_bundle;
    private LWF.Movie CanonBase;

	public G6_CanonBaseAni() : base()
	{
	}

    public void SetAni()
    {
        SetLoader();
        Load("WaterBall_Canon");
        // Attached at depth -1 and kept in CanonBase, so Baseturn and BaseStop resume and pause
        // the same clip.
        CanonBase = lwf.rootMovie.AttachMovie("Cannon_monster", "Cannon_monster", -1);
        CanonBase.Stop();
    }

    public void Baseturn()
    {
        CanonBase.Play();
    }

    public void BaseStop()
    {
        CanonBase.Stop();
    }
    UnityEngine.Object LoadFromAssetBundle(string name)
    {
        return G6_bundle.mResources[name];
    }
    /// <summary>
    /// Must run before Load in SetAni; the data asset must be a TextAsset and the image asset a
    /// Texture2D.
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
