/*
 * Runs a knowledge summary board. setall lays out one to three items and pops each one in with an
 * elastic scale. Each tween's completion calls checknextscale for the next item, and gostar then
 * shows the star and counts its number up to getstarnum. Update turns a mouse-up into a ray and
 * goes back to the Lobby when the ray hits a collider named gobackbtn.
 */
using UnityEngine;

public class KnowledgeBoard : MonoBehaviour {
    //知識點的估計最大也就3個知識點而已
    public UILabel[] Knowledgetxt;
    //要得到的星星數
    public UILabel StarNum;
    public GameObject StarOB;
    public GameObject StarNumOB;
    public ParticleSystem StarParticle;
    public int Knowledgenum = 3;
    RaycastHit hit = new RaycastHit();
    public GameObject[] KnowledgeOB;
    Ray ray;
    Vector3 mousepos;
    Vector3 cameramousepos;
    Camera g_camera;
    public AudioClip titlesound;
    public AudioClip starsound;
    public AudioSource allsoundsource;
    public int getstarnum;
    int nowstarnum;
	// Use this for initialization
	void Start () {
        g_camera = Camera.main;
    }
    void Update()
    {

        mousepos = UnityEngine.Input.mousePosition;
        cameramousepos = g_camera.ScreenToWorldPoint(new Vector3(mousepos.x,mousepos.y,-100f));
    
        if (Input.GetButtonUp("Fire1"))
        {
            // The ray starts at the cursor's world point and runs along world +Z, finding
            // colliders within 2000 units.
            ray = new Ray(cameramousepos, Vector3.forward);
            if (Physics.Raycast(ray.origin, ray.direction, out hit, 2000))
            {
                if(hit.collider.name=="gobackbtn")
                {
                    Teleportation.Goto("Lobby");
                }
            }
        }
    }
    public void setall()
    {
        // Any Knowledgenum other than 1 or 2 takes the three-item layout, so KnowledgeOB then
        // needs three entries.
        if (Knowledgenum == 1)
        {
            KnowledgeOB[0].transform.localPosition = new Vector3(0, 10, 0);
        }
        else if (Knowledgenum == 2)
        {
            KnowledgeOB[0].transform.localPosition = new Vector3(0, 35, 0);
            KnowledgeOB[1].transform.localPosition = new Vector3(0, -20, 0);
        }
        else
        {
            KnowledgeOB[0].transform.localPosition = new Vector3(0, 55, 0);
            KnowledgeOB[1].transform.localPosition = new Vector3(0, 10, 0);
            KnowledgeOB[2].transform.localPosition = new Vector3(0, -35, 0);
        }
        // Only the first item is bracketed here; checknextscale brackets each later item just
        // before it scales in.
        Knowledgetxt[0].text = "＜" + Knowledgetxt[0].text + "＞";
        Debug.Log("Knowledgetxt[0].text" + Knowledgetxt[0].text);
        allsoundsource.clip = titlesound;
        allsoundsource.Play();
        // On completion this tween calls checknextscale with 0, the index just shown, which starts
        // the chain.
        iTween.ScaleTo(KnowledgeOB[0], iTween.Hash("x", 1,"y", 1, "time", 1, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "checknextscale", "oncompletetarget", this.gameObject, "oncompleteParams", 0));
    }

    void checknextscale(int a)
    {
        // a is the index just shown. With Knowledgenum 3, a=0 shows item 1, a=1 shows item 2 and
        // a=2 falls through to gostar. The a+1<3 check stops the chain at three items even when
        // Knowledgenum is larger.
        if (a + 1 < Knowledgenum)
        {
            if (a + 1 < 3)
            {
                // Replays the clip setall left in place, titlesound.
                allsoundsource.Play();
                Knowledgetxt[a + 1].text = "＜" + Knowledgetxt[a + 1].text + "＞";

                Debug.Log("+++++++++++++++++++++++++"+(a+1));
                Debug.Log("+++++++++++++++++++++++++" + Knowledgetxt[a + 1].text);
                iTween.ScaleTo(KnowledgeOB[a + 1], iTween.Hash("x", 1, "y", 1, "time", 1, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "checknextscale", "oncompletetarget", this.gameObject, "oncompleteParams", a + 1));
            }
            else
            {
                gostar();
            }
        }
        else
        {
            gostar();
        }

    }

    void gostar()
    {
        allsoundsource.clip = starsound;
        allsoundsource.Play();
        StarParticle.Play();
        iTween.ScaleTo(StarOB, iTween.Hash("x", 1, "y", 1, "time", 1, "easetype", iTween.EaseType.easeOutElastic));
        iTween.ScaleTo(StarNumOB, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
        // A new empty object carries the ValueTo tween, and changestarnum receives each step's
        // value.
        GameObject scorevalue = new GameObject();
        iTween.ValueTo(scorevalue, iTween.Hash("from", 0, "to", getstarnum, "time", 1, "easetype", iTween.EaseType.linear, "onupdate", "changestarnum", "onupdateTarget", this.gameObject));
    }

    /// <summary>
    /// Flooring shows whole numbers while the value rises linearly over one second; for example,
    /// 2.7 shows 2.
    /// </summary>
    void changestarnum(float p)
    {
        StarNum.text = Mathf.FloorToInt(p).ToString();
    }
}
