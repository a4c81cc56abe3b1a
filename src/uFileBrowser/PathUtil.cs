/*
 * Path helpers over FileInfo, DirectoryInfo, Path and Uri. The FullName lookups return an empty
 * string on failure.
 */
using System;
using System.IO;

namespace uFileBrowser {
	public struct PathUtil {

		public static string GetFullPath(string path) {
			try {
				return new FileInfo(path).FullName;
			} catch {
				return string.Empty;
			}
		}

		public static string CombinePaths(params string[] paths) {
			string result = string.Empty;
			for (int i = 0; i < paths.Length; i++) {
				// Path.Combine drops earlier parts when a later one is rooted, e.g. ("a", "/b")
				// gives "/b".
				result = Path.Combine(result, paths[i]);
			}

			return result;
		}

		public static string GetURL(string path) {
			return new Uri(path).AbsoluteUri;
		}

		public static string GetURL(params string[] paths) {
			return GetURL(CombinePaths(paths));
		}

		public static string GetFileParentPath(string path) {
			try {
				return new FileInfo(path).Directory.FullName;
			} catch {
				return string.Empty;
			}
		}

		public static string GetDirectoryParentPath(string path) {
			try {
				// At a root, Parent is null, so the catch returns an empty string.
				return new DirectoryInfo(path).Parent.FullName;
			} catch {
				return string.Empty;
			}
		}
	}
}
