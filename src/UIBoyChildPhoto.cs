/*
 * Declares no fields or methods, so it adds nothing beyond what MonoBehaviour gives its object.
 */
using UnityEngine;

public class UIBoyChildPhoto : MonoBehaviour
{
}
