/*
 * Builds a row of star slots placed from the world point of the screen's top-right corner,
 * mirrored in x. It uses nine slots for fast login and six otherwise. playstar scales in one
 * slot's star, so its index must be below that count.
 */
using UnityEngine;

public class ScoreBoardSet : MonoBehaviour {
    Vector3 screenwh;
    public GameObject[] StarArray;
    public GameObject starori;
    
	// Use this for initialization
	void Start () {
        screenwh = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        transform.position = new Vector3(-screenwh.x, screenwh.y - 15, transform.position.z);

        if(QuizSaveData.IsFastLogin==1)
        {
            setboard(9);
        }
        else
        {
            setboard(6);
        }
	}

    public void setboard(int num)
    {
        StarArray = new GameObject[num];
        for(int i = 0; i < num; i++ )
        {
            StarArray[i] = Instantiate(starori) as GameObject;
            StarArray[i].transform.parent = this.transform;
            // Slots sit 55 units apart starting at x=30, so slot 0 is at 30 and slot 2 is at 140.
            StarArray[i].transform.localPosition = new Vector3(30+55 * i, -15, -5);
        }
    }

    public void playstar(int nowstar)
    {
        iTween.ScaleTo(StarArray[nowstar].GetComponent<ScoreBoardStar>().Star, iTween.Hash("x", 1, "y", 1, "time", 1, "easeType", iTween.EaseType.easeOutElastic));
    }

}
