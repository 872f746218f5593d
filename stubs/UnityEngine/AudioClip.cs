// Stand-in for Unity's AudioClip: a sound asset known by its name and length in seconds
// (a placeholder clip loaded as art lasts one second unless its length is set).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		float _length = 1f;

		public float length
		{
			get { return _length; }
			set { _length = value; }
		}
	}
}
