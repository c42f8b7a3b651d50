/*
 * Shows a randomly chosen feedback animation with a random word and matching sound in front of the
 * camera. Start builds one animation instance as a child of the camera, parked off screen, with
 * the word object under it. PlayFeedBack then moves it into view and plays it, so Start must run
 * first.
 */
using UnityEngine;

public class GameFeedBack : MonoBehaviour {
    public GameObject[] FeedBackAni;
    public Transform Main_Camera;
    GameObject TempFeedBack;
    public GameObject FeedBackWord;
    GameObject TempWord;
    Vector3 OriVec = new Vector3(0, 1000, 50);
    Vector3 InScreenVec = new Vector3(0, 0, 50);
    Vector3 WordVec = new Vector3(0, 0, -100);
    public AudioClip[] AllSound;
    public AudioSource SoundSource;
	// Use this for initialization
	void Start () {
        TempFeedBack = Instantiate(FeedBackAni[Mathf.FloorToInt(Random.Range(0, 2))]) as GameObject;
        TempFeedBack.transform.parent = Main_Camera;
        TempFeedBack.transform.localPosition = OriVec;
        TempWord = Instantiate(FeedBackWord) as GameObject;
        TempWord.transform.parent = TempFeedBack.transform;
        TempWord.transform.localPosition = WordVec;
	}

    public void PlayFeedBack()
    {
        TempFeedBack.transform.localPosition = InScreenVec;
        TempFeedBack.animation.Play();
        // The int overload of Range excludes its maximum, so WordNum is 1 to 7. For example, 3
        // plays clip FeedBackWord03 and AllSound[2], so seven sounds are needed.
        int WordNum = Mathf.FloorToInt(Random.Range(1, 8));
        TempWord.animation.Play("FeedBackWord0" + WordNum.ToString());
        SoundSource.clip = AllSound[WordNum - 1];
        SoundSource.Play();
    }
}
