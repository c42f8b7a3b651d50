/*
 * Per-board references and values; WaitAtkOver reads ansid to record which board was hit.
 */
using UnityEngine;

public class G4_ansboard : MonoBehaviour
{
	public Renderer pic;
	public int boardid;
	public int rightorwrong;
	public Transform rope;
	public GameObject picall;
	public int ansid;
	public UILabel Anstext;

}
