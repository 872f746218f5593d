using System.Collections.Generic;
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// One running step of a scene talk: its table row and what the step has started so far.
	/// A step is done once complete is set or its waitTime has passed since startTime.
	/// </summary>
	public class SceneTalkBean
	{
		public SceneTalkXMLBean xml;
		public bool complete = false;
		public float startTime = 0;
		public ChatCloudEffectPlayer chatCloudPlayer;
		public GameObject effectGo;
		//Move: 目标点和剩下的路径点
		public Vector3 moveTargetPosition = Vector3.zero;
		public List<Vector3> path;
		public Vector3 pathNodeSrcPostion = Vector3.zero;
		public Vector3 pathNodeDestPostion = Vector3.zero;
		public float pathNodeDistance = 0;

		public SceneTalkBean(SceneTalkXMLBean xml)
		{
			this.xml = xml;
		}
	}
}
