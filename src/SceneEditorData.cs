/*
 * Holds an id, a kind string and a number that are set per object in the Inspector.
 */
using UnityEngine;
using VelteLix;

[AddComponentMenu("Game/Scene/SceneEditorData")]
public class SceneEditorData : MonoBehaviour 
{
	public int id = 0;
	public string kind = string.Empty;
	public float number = 0;
}
