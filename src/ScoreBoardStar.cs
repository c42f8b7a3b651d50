/*
 * Holds the star object that ScoreBoardSet.playstar scales in.
 */
using UnityEngine;

public class ScoreBoardStar : MonoBehaviour {
    public GameObject Star;
}
