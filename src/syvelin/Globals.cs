/*
 * Gives the platform path separator and Unity's persistent data folder, which each read creates if
 * it does not yet exist.
 */
using System.IO;

namespace syvelin
{
	public static class Globals
	{
		public static char DirectorySeparatorChar { get { return Path.DirectorySeparatorChar; } }

		public static string DirectoryUserData
		{
			get
			{
				string _path = UnityEngine.Application.persistentDataPath;
				Directory.CreateDirectory(_path);
				return _path;
			}
		}
	}
}
