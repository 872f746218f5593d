/*
 * Empty marker component that also runs in edit mode; it has no fields or callbacks.
 */
using UnityEngine;
using VelteLix;

[AddComponentMenu("Game/Scene/SceneChangeLayer")]
[ExecuteInEditMode()]
public class SceneChangeLayer : MonoBehaviour 
{
}
