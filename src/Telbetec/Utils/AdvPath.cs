/*
 * Splits a source argument into a directory and a file mask and reports which case applied.
 */
using System;
using System.IO;

namespace Telbetec.Utils
{
    internal static class AdvPath
	{
		#region Public methods

		public static eSplitMode SplitSrcPath(string filesPathMask, out string path, out string fileMask)
		{
			if (object.ReferenceEquals(null, filesPathMask))
				throw new ArgumentNullException("filesPathMask");

			if (string.IsNullOrEmpty(filesPathMask))
				{
				path = ".";
				fileMask = "*.*";
				return eSplitMode.None;
				}

			if (Directory.Exists(filesPathMask))
				{
				path = filesPathMask.Trim();
				fileMask = "*.*";
				return eSplitMode.Path;
				}

			// An existing file becomes the whole mask, with "." as the directory.
			if (File.Exists(filesPathMask))
				{
				path = ".";
				fileMask = filesPathMask;
				return eSplitMode.File;
				}

			// Only backslash separates directories. "C:\journal\*.xml" gives path "C:\journal" and
			// mask "*.xml", while "E:\*.xml" keeps the root as "E:\".
			if (filesPathMask.Contains("\\"))
				{
				int separator = filesPathMask.LastIndexOf('\\');
				// keep the separator of a root ("\" or "E:\")
				path = filesPathMask.Remove(separator == 0 || filesPathMask[separator - 1] == ':' ? separator + 1 : separator);
				fileMask = Path.GetFileName(filesPathMask);
				return eSplitMode.PathMask;
				}

			path = ".";
			fileMask = filesPathMask;
			return eSplitMode.Local;
			}
		public enum eSplitMode
			{
			None,
			Local,
			Path,
			File,
			PathMask
			}
		#endregion Public methods
		}
}
