using UnityEngine;

public class G1_ansboard : MonoBehaviour {
	//public data
	public Renderer pic;
	public int boardid=0;
	public bool rightorwrong=false;
	public int ansid;
	public UILabel Anstext;
	//private data
}
