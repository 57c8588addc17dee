using UnityEngine;
using System.IO;

/// <summary>
/// Save files ("minihd00".."minihd04"), kept as plain files in Application.persistentDataPath.
/// </summary>
public class MProtect
{
	static string FilePath(string name)
	{
		return Path.Combine(Application.persistentDataPath, name);
	}

	public static bool FileExist(string name)
	{
		return File.Exists(FilePath(name));
	}

	public static void FileLoad(string name, out byte[] data)
	{
		data = File.ReadAllBytes(FilePath(name));
	}

	public static void FileSave(string name, byte[] data)
	{
		File.WriteAllBytes(FilePath(name), data);
	}
}
