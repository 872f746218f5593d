/*
 * Writes Depth into the render queue of each assigned material, once on Awake and again each time
 * the component is enabled.
 */
using UnityEngine;

[AddComponentMenu("Game/RenderQueueSetter ")]
public class RenderQueueSetter : MonoBehaviour
{
	public int Depth = 1;
	public Material[] materials;
	
	void Awake()
	{
		refresh ();
	}
	
	void OnEnable()
	{
		refresh ();
	}
	
	void refresh()
	{
		// When Depth is negative or no materials are set, every queue is left as it is. Null slots
		// are skipped.
		if (materials == null || materials.Length == 0 || Depth < 0)
			return;
		
		Material mat = null;
		for(int i = 0 ; i < materials.Length ;i++)
		{
			mat = materials[i];
			
			if (mat == null)
				continue;
			
			mat.renderQueue = Depth;
		}
	}
}
