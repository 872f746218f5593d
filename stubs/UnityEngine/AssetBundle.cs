// Stand-in for Unity's AssetBundle: a downloaded package's bytes held in memory until unloaded.
// The scenes a package carries are built by the host's scene builders, so nothing is read from it.
namespace UnityEngine
{
	public class AssetBundle : Object
	{
		byte[] _data;

		// The bundle's bytes, or null once unloaded.
		public byte[] data
		{
			get { return _data; }
		}

		// A bundle from bytes in memory (an unloaded one compares equal to null); no bytes give null, as for data Unity cannot read.
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
		{
			if (binary == null || binary.Length == 0)
			{
				Debug.LogError("Can't create an AssetBundle from empty data");
				return null;
			}
			AssetBundle bundle = new AssetBundle();
			bundle._data = (byte[])binary.Clone();
			return bundle;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			_data = null;
			_destroyed = true;
		}
	}
}
