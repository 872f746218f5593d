using System.IO;

namespace VelteLix
{
	/// <summary>
	/// 文件工具
	/// </summary>
	public class FileUtils
	{
		public static bool FileExists(string path)
		{
			return File.Exists(path);
		}

		/// <summary>
		/// The file's bytes, or null when it is not there.
		/// </summary>
		public static byte[] readBytes(string path)
		{
			if (!File.Exists(path))
			{
				return null;
			}
			return File.ReadAllBytes(path);
		}

		/// <summary>
		/// Writes bytes over the file, making its folder when needed.
		/// </summary>
		public static void writeBytes(string path, byte[] bytes)
		{
			string dir = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}
			File.WriteAllBytes(path, bytes);
		}
	}
}
