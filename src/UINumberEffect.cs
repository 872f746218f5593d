/*
 * Holds a set of sprites and an Animator for other code to drive; it has no logic of its own.
 */
using UnityEngine;
using VelteLix;

[AddComponentMenu("Game/UINumberEffect")]
public class UINumberEffect : MonoBehaviour
{
	public UISprite[] sprites;
	public Animator animator;
}
