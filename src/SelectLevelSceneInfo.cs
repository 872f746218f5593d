/*
 * Serializable holder for a default map ID, which starts at 0.
 */
using UnityEngine;
using System;

[Serializable]
public class SelectLevelSceneInfo
{
	public int defaultMapID = 0;
	public SelectLevelSceneInfo(){}
}
