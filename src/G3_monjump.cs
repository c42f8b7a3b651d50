/*
 * Moves a monkey along a parabola in two iTween legs, rising to the apex and falling to the
 * mirrored landing point, then tells G3_MainGame it landed.
 */
using UnityEngine;

public class G3_monjump : MonoBehaviour {
	public int monkeyi=0;
    public int thisz=0;
    Vector3[] jumppathup = new Vector3[4];
    Vector3[] jumppathdown = new Vector3[4];

    public G3_soundcontrol Soundcon;
    public void setjumppath(float stx,float topx,float topy)
    {

        // a in y = a(x - topx)^2 + topy with y = -500 at x = stx, e.g. stx 0, topx 100, topy 0
        // gives -0.05; stx equal to topx divides by zero.
        float jumpset=(-500 - topy) / Mathf.Pow((stx - topx), 2);//解二元一次方程式取得開口
        for (int i = 0; i < 4; i++)
        {
            // Steps from the current x, not stx: from x 0 the points are 25, 50, 75, 100 at y
            // -281, -125, -31, 0.
            jumppathup[i].x = (int)(this.transform.position.x+ (topx - stx) / 4f*(i+1));
            jumppathup[i].y = (int)(jumpset * Mathf.Pow(jumppathup[i].x - topx, 2) + topy);
            jumppathup[i].z = thisz;
        }
        // stx mirrored about topx, e.g. 200, where the curve is back at -500.
        float reachx = stx + 2f * (topx - stx);
        for (int i = 0; i < 4; i++)
        {
            jumppathdown[i].x = (int)(topx+ (reachx - topx) / 4f * (i + 1));
            if (jumppathdown[i].x < jumppathup[3].x && reachx > topx)
            {
                jumppathdown[i].x += 20;
            }
            else if (jumppathdown[i].x > jumppathup[3].x&&reachx<topx)
            {
                jumppathdown[i].x -= 20;
            }
            jumppathdown[i].y = (int)(jumpset * Mathf.Pow(jumppathdown[i].x - topx, 2) + topy);
            jumppathdown[i].z = thisz;
        }
        gojumpup();
    }


    void gojumpup()
    {




        // Random.Range(0, 5) yields 0–4, so the delay is 0–0.8 s and the rise 2–2.4 s; callbacks
        // are looked up by name, so renaming them breaks the chain.
        iTween.MoveTo(this.gameObject, iTween.Hash("delay", 0.2f * Random.Range(0, 5), "time", 2f+0.1f*Random.Range(0,5), "path", jumppathup, "oncomplete", "jumptotop", "oncompletetarget", this.gameObject, "onstart", "playjumpsound"));

    }

    void playjumpsound()
    {
        Soundcon.playMonkeysound("GoodMonkey_motion_Jump", monkeyi);
    
    }
    void jumptotop()
    {

        iTween.MoveTo(this.gameObject, iTween.Hash("time", 2f, "path", jumppathdown, "easeType", iTween.EaseType.easeInQuad, "oncomplete", "jumptoend", "oncompletetarget", this.gameObject));
    }
    void jumptoend()
    {

        G3_MainGame.Maingameobject.GetComponent<G3_MainGame>().monkeycount();
    }
    public void stoptween()
    {

        // Halting the tween means jumptoend, and so monkeycount, does not follow.
        iTween.Stop(this.gameObject);
    }
}
