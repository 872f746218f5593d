using UnityEngine;

/// <summary>
/// 子弹击中效果类型
/// </summary>
public class HitEffectType : MonoBehaviour
{
	/// <summary>
	/// 类型 
	/// </summary>
	public HitTypeEnum kind;
	
	/// <summary>
	/// 类型 
	/// </summary>
	private string _type = string.Empty;
	
	/// <summary>
	/// 类型 
	/// </summary>
	public string type
	{
		// Cached from kind on first read; later changes to kind are not reflected.
		get
		{
			if (_type == string.Empty)
			{
				_type = kind.ToString();	
			}
			return _type;
		}
	}
}
