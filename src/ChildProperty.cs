/*
 * What a child card's button keeps of its child: id, photo URL, nickname and sex.
 */
using UnityEngine;

public class ChildProperty : MonoBehaviour
{
    public string Id;
    public string PhotoUrl;
    public string Nickname;
    public string Sex;
}
