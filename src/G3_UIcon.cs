/*
 * Places two HUD anchors against the screen edges and keeps boss and player health text and bar
 * widths in step, each hit taking 100 off.
 */
using UnityEngine;

public class G3_UIcon : MonoBehaviour {

    public TextMesh bossbloodtxt;
    public TextMesh playerbloodtxt;
    public exSprite playerpic;
    public exSprite bosspic;
    public float playerblood = 600f;
    public float bossblood = 1500f;

    public Transform leftone;
    public Transform rightone;
    Vector3 screenwh;
	// Use this for initialization
	void Start () {
	
        // World point of the screen's top-right corner; its negated x is used as the left edge,
        // which holds when the camera is centred on x 0.
        screenwh = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

        leftone.position = new Vector3(0 - screenwh.x + 100, leftone.position.y, leftone.position.z);
        rightone.position = new Vector3(screenwh.x - 400, rightone.position.y, rightone.position.z);
	}


    public void Bossminus()
    {
        // Stops at zero: from 1500, fifteen calls reach 0 and later calls leave it there; the else
        // branch below empties the bar.
        if (bossblood > 0)
        {
            bossblood -= 100;
        }

        bossbloodtxt.text = bossblood.ToString();
        if (bossblood > 0)
        {
            // Bar width runs 0–40 with health and is truncated, e.g. 1400 / 1500 * 40 = 37.3 gives
            // 37; the player bar keeps the fraction.
            bosspic.scale = new Vector2((int)(bossblood / 1500f * 40), 1);
        }
        else
        {

            bosspic.scale = new Vector2(0, 1);
        }
    }
    public void Playerminus()
    {
        if (playerblood > 0)
        {
            playerblood -= 100;
        }

        playerbloodtxt.text = playerblood.ToString();
        if (playerblood > 0)
        {
            playerpic.scale = new Vector2(playerblood/600f*40, 1);
        }
        else
        {

            playerpic.scale = new Vector2(0, 1);
        }
    }
}
