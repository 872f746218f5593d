/*
 * Offers a web-view surface (init, margins, visibility, URL loading, script evaluation) whose
 * methods are all empty and do nothing.
 */
using UnityEngine;
using VelteLix;

public class WebViewIosObject : MonoBehaviour
{
	public void Init ()
	{}
	
	void OnDestroy ()
	{}
	
	public void SetMargins (int left, int top, int right, int bottom)
	{}
	
	public void SetVisibility (bool v)
	{}
	
	public void LoadURL (string url)
	{}
	
	public void EvaluateJS (string js)
	{}
}
