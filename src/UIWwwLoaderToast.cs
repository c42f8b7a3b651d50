/*
 * Puts Message on the first child UILabel at Start, then destroys its own GameObject once a tween
 * reports it has finished.
 */
using UnityEngine;

public class UIWwwLoaderToast : MonoBehaviour
{
    UILabel mlable;
    public string Message = "Message";
    void Awake()
    {
        // The label is cached in Awake so Start can fill it, and without a child UILabel, Start
        // throws.
        mlable = GetComponentInChildren<UILabel>();
    }
    void Start()
    {
        mlable.text = Message;
    }

    void OnTweenFinished(UITweener tween)
    {
        Destroy(gameObject);
    }
}
