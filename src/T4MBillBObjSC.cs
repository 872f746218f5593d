/*
 * Holds a Renderer and a Transform reference that are hidden in the Inspector; the class has no
 * behaviour.
 */
using System;
using VelteLix;
using UnityEngine;
using Random = UnityEngine.Random;

public class T4MBillBObjSC : MonoBehaviour
{
		[HideInInspector]
		public Renderer Render;
		[HideInInspector]
		public Transform Transf;
}
