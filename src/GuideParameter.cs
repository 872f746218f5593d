/*
 * Plain data holder passed to GuideModule.ShowGuide for one guide step.
 */
using UnityEngine;

public class GuideParameter
{
	public string guideName;
	
	public string descLabel;
	
	public string guideCompent;
	
	public string animatorName;
	
	public Vector3 scale;
}
