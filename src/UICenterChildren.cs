/*
 * Centres the children of its object on it, as a row or column laid out by a UIGrid, when repositionNow
 * is set.
 */
using UnityEngine;

public class UICenterChildren : MonoBehaviour
{
    public bool repositionNow = false;

    void LateUpdate()
    {
        if (!repositionNow || transform.childCount == 0)
        {
            return;
        }
        repositionNow = false;
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0);
        Vector3 max = new Vector3(float.MinValue, float.MinValue, 0);
        foreach (Transform child in transform)
        {
            min = new Vector3(Mathf.Min(min.x, child.localPosition.x), Mathf.Min(min.y, child.localPosition.y), 0);
            max = new Vector3(Mathf.Max(max.x, child.localPosition.x), Mathf.Max(max.y, child.localPosition.y), 0);
        }
        Vector3 shift = (min + max) / 2;
        foreach (Transform child in transform)
        {
            child.localPosition -= shift;
        }
    }
}
