/*
 * Sits on each window prefab opened through CUITool. At Start it adds a screen-sized box collider
 * if the window has none. It also takes over any TweenScale finish callback and forwards it to the
 * original receiver. When the window is destroyed it hands its asset name to OnReleaseHandler, so
 * the manager can open that window again.
 */
using UnityEngine;

public class CUIWindow : MonoBehaviour
{
    public delegate void ReleaseHandler(string assetName);
    public ReleaseHandler OnReleaseHandler = null;

    private string m_assetName;
    private BoxCollider m_bcCollider = null;
    private GameObject m_tweenScaleEventReceiver = null;
    private string m_tweenScaleCallWhenFinished = null;

    public string AssetName
    {
        get
        {
            return m_assetName;
        }
        set
        {
            m_assetName = value;
        }
    }

    private void Start()
    {
        if (m_bcCollider == null)
        {
            BoxCollider bc = gameObject.GetComponent<BoxCollider>();
            if (bc == null)
            {
                m_bcCollider = gameObject.AddComponent<BoxCollider>();
                // A 1366 by 768 box slightly behind the window's own widgets catches raycasts
                // aimed at whatever lies beneath.
                m_bcCollider.size = new Vector3(1366, 768, 0);
                m_bcCollider.center = new Vector3(0, 0, 1);
            }
        }

        TweenScale ts = gameObject.GetComponent<TweenScale>();
        if (ts != null)
        {
            // The tween's original receiver and method are saved and the tween is pointed at this
            // object. OnStartTweenScaleEnd then forwards the finish message to them.
            m_tweenScaleEventReceiver = ts.eventReceiver;
            m_tweenScaleCallWhenFinished = ts.callWhenFinished;

            ts.eventReceiver = gameObject;
            ts.callWhenFinished = "OnStartTweenScaleEnd";
        }
    }

    private void OnStartTweenScaleEnd()
    {
        if (m_tweenScaleEventReceiver != null)
        {
            m_tweenScaleEventReceiver.SendMessage(m_tweenScaleCallWhenFinished, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnDestroy()
    {
        // Only a collider this component added is destroyed; one already on the prefab is left in
        // place.
        if (m_bcCollider != null)
        {
            Destroy(m_bcCollider);
            m_bcCollider = null;
        }

        if (OnReleaseHandler != null)
            OnReleaseHandler(m_assetName);
    }
}
