using System;
using System.IO;
using BrareRio.UI;

namespace BrareRio.FileSystem
{
	/// <summary>
	/// Static utility class.
	/// </summary>
	public class Utils
	{
		public static string ensureTrailingBackslash(string path)
		{
			if (path == null || path.Length == 0)
				return "";

			if (!path.EndsWith("\\"))
				return path + "\\";

			return path;
		}

		public static string extractPath(string fullPath)
		{
			if (fullPath == null || fullPath.Length == 0)
				return "";
			// Only backslashes count as separators; for "C:\dir\file.txt" this gives "C:\dir\",
			// and with no backslash the whole input is treated as the folder.
			int lastSlash = fullPath.LastIndexOf("\\", fullPath.Length-1);
			if (lastSlash >= 0)
				return ensureTrailingBackslash(fullPath.Substring(0, lastSlash));
			else
				return ensureTrailingBackslash(fullPath);
		}

		public static string extractFname(string fullPath)
		{
			if (fullPath == null || fullPath.Length == 0)
				return "";

			int lastSlash = fullPath.LastIndexOf("\\", fullPath.Length-1);

			string result = fullPath;

			if (lastSlash >= 0)
				result = fullPath.Substring(lastSlash+1);

			// Only the last dot is removed, so "a.tar.gz" becomes "a.tar" and ".cfg" becomes "".
			int lastPoint =  result.LastIndexOf(".", result.Length-1);
			
			if (lastPoint >= 0)
				result = result.Substring(0, lastPoint);

			return result;
		}

		public static string toSlashSeparators(string path)
		{
			if (path == null)
				throw new ArgumentNullException();

			if (!path.Contains("\\"))
				return path;

			string result = path;

			// get rid of double backslashes first
			result = result.Replace("\\\\", "\\");

			// now replace all backslashes with slashes
			result = result.Replace("\\", "/");

			return result;
		}

		public static bool comparePaths(
			string path1,
			string path2)
		{
			if (path1 == null || path2 == null)
				throw new ArgumentNullException();

			Debug.rvt_assert(path1.Length > 0 && path2.Length > 0);

			// Full paths are compared with trailing backslashes removed and case ignored, so
			// "C:\A\" matches "c:\a"; relative paths resolve against the current directory.
			int res = string.Compare(
					Path.GetFullPath(path1).TrimEnd('\\'),
					Path.GetFullPath(path2).TrimEnd('\\'),
					System.StringComparison.InvariantCultureIgnoreCase);

			return (res == 0);
		}

		/// <summary>
		/// Determines if the current user has write access to the specified
		/// file or folder.  If write access is not found, a Revit error
		/// dialog is shown.
		/// </summary>
		/// <param name="sFileFullPath">File or folder to test for write access</param>
		public static bool hasWriteAccess(string sFileFullPath)
		{
			try
			{
				// An existing file is opened for exclusive write; a locked file therefore also
				// counts as no access.
				if (File.Exists(sFileFullPath))
				{
					using (FileStream fs = new FileStream(sFileFullPath,
						FileMode.Open,
						FileAccess.Write,
						FileShare.None))
					{
						fs.Close();
					}
				}
				else
				{
					// For a folder, a uniquely named probe file is written into it, for a path that
					// does not exist into its parent folder, and deleted again.
					string testFile = System.IO.Path.Combine(
						Directory.Exists(sFileFullPath) ? sFileFullPath : System.IO.Path.GetDirectoryName(sFileFullPath),
						Guid.NewGuid().ToString());

					using (TextWriter tw = new StreamWriter(testFile))
					{
						tw.WriteLine(DateTime.Now.ToString());
						tw.Close();
					}

					File.Delete(testFile);
				}
				return true;
			}
			catch
			{
			}


			// Every failure, including a bad path, shows the dialog before returning false.
			Dialogs.WriteAccessDenied(sFileFullPath);
			return false;
		}
	} // end public class Utils
} // end namespace BrareRio.FileSystem
