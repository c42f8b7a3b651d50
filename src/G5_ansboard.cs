/*
 * Answer-board state and display references that G5_anscontrol fills and resets.
 */
using UnityEngine;

using LWF;

public class G5_ansboard : LWFObject {
	public Renderer pic;
	public int boardid;
	public bool rightorwrong = false;
	public GameObject picall;
	public int ansid;
	public bool isover = false;
	public UILabel Label;
}
