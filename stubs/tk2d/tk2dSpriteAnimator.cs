// Stand-in for 2D Toolkit's tk2dSpriteAnimator: the component that plays sprite animation clips on
// a tk2d sprite. The game only looks it up on objects and calls nothing on it.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
}
