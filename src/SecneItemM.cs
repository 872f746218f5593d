using UnityEngine;
using VelteLix;

/// <summary>
/// Holds inspector references for one scene entry's unlock button, star count and unlock object.
/// </summary>
public class SecneItemM : MonoBehaviour {

    public UILabel btnUnLock;
    public UILabel StarCountStr;
    public GameObject ItemUnlock;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
/// <summary>
/// Holds a flashPoint and a length, and has no behaviour of its own.
/// </summary>
public class PointNode
{
    private flashPoint flashPoint;

    private int subLenth;

    public PointNode()
    {

    }
    
}
