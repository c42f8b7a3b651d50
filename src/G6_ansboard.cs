/*
 * Holds one answer board's state and references, which G6_anscontrol fills and reads.
 */
using UnityEngine;

public class G6_ansboard : LWFObject
{
	public Renderer pic;

	public int boardid;

	public bool rightorwrong;

	public GameObject picall;

	public int ansid;

	public bool isover;

	public UILabel Label;

	public G6_MonsterAni MonsterAni;
}
