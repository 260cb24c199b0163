using System;
using System.Collections.Generic;
using System.IO;

namespace BrareRio
{
	namespace FileSystem
	{
		public class PathList : System.Collections.IEnumerable
		{
			private List<string> m_paths;
			public PathList()
			{
				m_paths = new List<string>();
			}

			/// <summary>
			/// Each entry may itself hold several ';' separated paths.
			/// </summary>
			public PathList(List<string> dirs)
			{
				m_paths = new List<string>();
				foreach (string d in dirs)
					add(d);
			}

			public PathList(string dirs) // supports PATH-like separator ';'
			{
				m_paths = new List<string>();
				add(dirs);
			}

			/// <summary>
			/// Returns this PathList as a string, separated by ';'.
			/// </summary>
			public string asString()
			{
				// Joined with ';' and each trailing backslash dropped; "C:\a\" and "D:\b\" give
				// "C:\a;D:\b".
				string result = "";
				foreach (string d in m_paths)
				{
					string tmpStr = d;
					if (tmpStr.EndsWith("\\"))
						tmpStr = tmpStr.Substring(0, tmpStr.Length - 1);
					if (result == string.Empty)
						result = tmpStr;
					else
						result += ";" + tmpStr;
				}
				return result;
			}

			/// <summary>
			/// Clears this PathList.
			/// </summary>
			public void clear()
			{
				m_paths.Clear();
			}

			/// <summary>
			/// Adds the other PathList to this one if it doesn't exist already.
			/// </summary>
			/// <param name="dirs">Other PathList to be added.</param>
			public void add(PathList dirs)
			{
				if (m_paths == null)
					m_paths = new List<string>();

				// Adding a list to itself throws, because add changes the list while it is being
				// enumerated.
				foreach (string d in dirs)
					add(d);
			}

			/// <summary>
			/// Adds the other directory to this one if it doesn't exist already.
			/// </summary>
			/// <param name="dir">Other directory to be added.</param>
			public void add(string dir)
			{
				if (m_paths == null)
					m_paths = new List<string>();

				// An empty segment, as from "a;;b" or a trailing ';', becomes "\" and is stored as
				// a path.
				string[] tmpArr = dir.Split(';');

				foreach (string d in tmpArr)
				{
					string tmpStr = d;
					// Each path is stored with backslashes and one trailing backslash, so "c:/x"
					// and "C:\x\" count as duplicates under the case-blind compare.
					tmpStr = tmpStr.Replace('/', '\\');
					if (!tmpStr.EndsWith("\\"))
						tmpStr += "\\";

					bool present = false;
					foreach (string str in m_paths)
					{
						if (string.Compare(tmpStr, str, true) == 0)
						{
							present = true;
							break;
						}
					}
					if (!present)
						m_paths.Add(tmpStr);
				}
			}

			/// <summary>
			/// Paths come back in the order they were first added, so earlier paths win in
			/// FindFile.find.
			/// </summary>
			public System.Collections.IEnumerator GetEnumerator()
			{
				return m_paths.GetEnumerator();
			}
		} //end public class PathList


		public class FindResult
		{
			private bool m_found;			// TRUE: found file; FALSE: no found
			private string m_path;			// path of the found file
			private string m_fullpath;		// full path of the found file
			private string m_filename;		// same string as in find()

			public string path
			{
				get
				{
					return m_path;
				}
			}
			public string fullpath
			{
				get
				{
					return m_fullpath;
				}
			}
			public string filename
			{
				get
				{
					return m_filename;
				}
			}
			public bool found
			{
				get
				{
					return m_found;
				}
			}
			/// <summary>
			/// Overloading of operator 'true' (requirement for CS implementation of ?: )
			/// </summary>
			public static bool operator true(FindResult res)
			{
				return res.m_found;
			}
			/// <summary>
			/// Overloading of operator 'false' (requirement for CS implementation of ?: )
			/// </summary>
			public static bool operator false(FindResult res)
			{
				return !res.m_found;
			}

			/// <summary>
			/// Standard constructor for case of not found
			/// </summary>
			public FindResult(bool found_, string filename)
			{
				m_found = found_;
				m_filename = filename;
			}

			/// <summary>
			/// Standard constructor for case of found
			/// </summary>
			public FindResult(bool found, string filename, string fullpath, string path)
			{
				m_found = found;
				m_filename = filename;
				m_fullpath = fullpath;
				m_path = path;
			}
		} //end public class FindResult

		/// <summary>
		/// Utility class to found a file in a set of paths.
		/// </summary>
		public class FindFile
		{
			private PathList m_dirs = new PathList();
			public FindFile(List<string> dirs)
			{
				m_dirs = new PathList(dirs);
			}

			public FindFile(PathList paths)
			{
				m_dirs = paths;
				if (m_dirs == null)
					m_dirs = new PathList();
			}

			public FindFile(string paths) // paths must be separated by ';', as with PATH
			{
				// Empty segments are skipped here, but PathList.add splits again, so a segment is
				// never split twice.
				string[] tmpArr = paths.Split(';');
				foreach (string d in tmpArr)
				{
					if (!String.IsNullOrEmpty(d))
						m_dirs.add(d);
				}
			}

			/// <summary>
			/// For given filename tries to find this file in all paths from the
			/// path list.
			/// On success, the method returns FindResult.found == true and returns
			/// full path and path of the found file.
			/// On fail, the method returns FindResult.found == false.
			/// </summary>
			public FindResult find(string filename)
			{
				if (filename == null || m_dirs == null)
					return new FindResult(false, filename);

				foreach (string d in m_dirs)
				{
					// Works because every stored path ends with a backslash; a filename with
					// folders such as "sub\f.txt" is searched below each path.
					string fullname = d + filename;
					if (File.Exists(fullname))
						return new FindResult(true,     //found
							filename,                   //filename
							fullname,                   //fullpath
							d);                         //path
				}
				// Also returned when the list is empty.
				return new FindResult(false, filename);
			}

		} //end public class FindFile
		} // end namespace FileSytem
} // end namespace BrareRio
