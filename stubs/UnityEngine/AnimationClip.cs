// Stand-in for Unity's AnimationClip: an animation asset known by its name, length and wrap mode
// (a placeholder clip loaded as art lasts one second unless its length is set).
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		float _length = 1f;

		public WrapMode wrapMode = WrapMode.Default;
		public float frameRate = 30f;

		public float length
		{
			get { return _length; }
			set { _length = value; }
		}
	}
}
