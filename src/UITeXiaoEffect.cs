/*
 * Holds an Animator reference for other code to drive; it has no logic of its own.
 */
using UnityEngine;
using VelteLix;

[AddComponentMenu("Game/UITeXiaoEffect")]
public class UITeXiaoEffect : MonoBehaviour
{
	public Animator animator;
}
