/*
 * Editor-side file helpers: one empties a folder by deleting its files and subfolders while
 * keeping the folder itself, and one mirrors a directory tree into a destination. Both recurse
 * into subfolders: the delete empties a subfolder before removing it, and the copy creates each
 * target folder before filling it.
 */
using UnityEditor;
using UnityEngine;
using System.IO;

public class BuildAPKFunction
{
	public static void DeleteFolder(string dir)
	{
		foreach (string file in Directory.GetFileSystemEntries(dir))
		{   
			if (File.Exists(file))   
			{
				FileInfo fi = new FileInfo(file);   
				// The read-only flag is cleared first so File.Delete is not refused. A failed
				// delete is only logged, and the loop moves on to the next entry.
				if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
					fi.Attributes = FileAttributes.Normal;   

				try
				{
					File.Delete(file);
				}
				catch(System.Exception)
				{   
					Debug.Log("Error:" + file);
				}   
			}
			else
			{
				DirectoryInfo di = new DirectoryInfo(file);
				// Directory.Delete without recursion fails on a non-empty folder, so the contents
				// are removed first.
				if ((di.GetFiles().Length != 0) || (di.GetDirectories().Length != 0))   
					DeleteFolder(di.FullName);     

				try
				{
					Directory.Delete(file);
				}
				catch(System.Exception)
				{
					Debug.Log("Error:" + file);
				}   
			}   
		}
	}
	
	public static void CopyDirectory(string sourcePath, string destinationPath)
	{
		DirectoryInfo info = new DirectoryInfo(sourcePath);
		Directory.CreateDirectory(destinationPath);
		foreach (FileSystemInfo fsi in info.GetFileSystemInfos())
		{
			
			string destName = Path.Combine(destinationPath, fsi.Name);
			// File.Copy without the overwrite flag throws if the destination file already exists.
			if (fsi is FileInfo)
				File.Copy(fsi.FullName, destName);
			else
			{
				Directory.CreateDirectory(destName);
				CopyDirectory(fsi.FullName,destName);
			}
		}
	}
}
