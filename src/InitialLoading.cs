/*
 * Drops a title in and fills a progress bar from Teleportation.Progress(). Once progress reaches 1
 * it opens either the login flow or the teaching prefab, then hides everything by scaling it to
 * zero.
 */
using UnityEngine;
using System.Collections;

public class InitialLoading : MonoBehaviour
{
  public GameObject Topic;
  public GameObject Bar;
  public GameObject BG;
  public GameObject Allthing;

  Vector3 screenwh;
  Vector3 BarPos;
  bool DontTest=false;
  void Start()
  {
    BarPos = Bar.transform.localPosition;
    // World coordinates of the screen's top-right corner. BG goes 10 below the bottom edge and
    // Topic bounces to 250 under the top.
    screenwh =Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
    BG.transform.position = new Vector3(BG.transform.position.x, -screenwh.y-10, BG.transform.position.z);
    iTween.MoveTo(Topic, iTween.Hash("y", (screenwh.y-250), "easeType", iTween.EaseType.easeOutElastic, "time", 1));
    
  }
  void Update()
  {
    if(DontTest)    return;

    // Runs once, because DontTest stops later frames; this frame still draws the bar at 312.
    if(Teleportation.Progress()==1)
    {
      DontTest=true;
      StartCoroutine(AfterTeleport());
    }
    BarPos.x=Teleportation.Progress()*312;
    Bar.transform.localPosition=BarPos;
  }
  IEnumerator AfterTeleport()
  {
    yield return new WaitForSeconds(0.5f);

    if (UITeach.IsReaded())
    {
      GameObject go = new GameObject("LoginFlow");
      UILoginFlow login = go.AddComponent<UILoginFlow>();
    }
    else
    {
      Object.Instantiate(Resources.Load("UITecth"));
    }

    Allthing.transform.localScale=new Vector3(0f,0f,0f);
    yield break;
  }
}
