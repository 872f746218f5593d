// Stand-in for Unity's Texture: an image's size.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int _width;
		internal int _height;

		public virtual int width
		{
			get { return _width; }
			set { _width = value; }
		}

		public virtual int height
		{
			get { return _height; }
			set { _height = value; }
		}
	}
}
