/*
 * Marker with no members; UIChildPhoto finds the girl photo texture by this component.
 */
using UnityEngine;

public class UIGirlChildPhoto : MonoBehaviour
{
}
