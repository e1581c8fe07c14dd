/*
 * Static wrappers over System.IO.File. FileMove passes overwrite true, so an existing destination
 * file is replaced.
 */
using System.IO;

namespace syvelin
{
	public static class Utility
	{
		public static bool FileExists(string path)
		{
			return File.Exists(path);
		}

		public static void FileDelete(string path)
		{
			File.Delete(path);
		}

		public static void FileMove(string source, string destination)
		{
			File.Move(source, destination, true);
		}
	}
}
