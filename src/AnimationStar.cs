/*
 * The AddStarAni prefab: shows the stars added (with the VIP mark when asked), then goes away.
 */
using UnityEngine;

public class AnimationStar : MonoBehaviour
{
    public UILabel Count;
    public GameObject Vip;
    public float StayTime = 2;

    public void AddStarAni(int count, bool isVip)
    {
        Count.text = string.Format("+{0}", count);
        Vip.SetActive(isVip);
        Destroy(gameObject, StayTime);
    }
}
