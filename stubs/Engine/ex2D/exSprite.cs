// Stand-in for ex2D's sprite: keeps its scale (the width of a health bar here).
using UnityEngine;

public class exSprite : MonoBehaviour
{
    public Vector2 scale = Vector2.one;
}
