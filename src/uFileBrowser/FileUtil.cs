/*
 * Static file helpers that catch exceptions and report failure as an empty string, a false return
 * or nothing at all. Rename builds its target path with PathUtil.
 */
using System.IO;

namespace uFileBrowser {
	public struct FileUtil {

		public static string ReadText(string path) {
			try {
				StreamReader file = File.OpenText(path);
				string data = file.ReadToEnd();
				file.Close();
				return data;
			} catch {
				// Any read error, including a missing file, yields an empty string, which looks
				// the same as an empty file.
				return string.Empty;
			}
		}

		public static void WriteText(string data, string path) {
			try {
				FileStream file = new FileStream(path, FileMode.Create);
				StreamWriter writer = new StreamWriter(file, System.Text.Encoding.UTF8);
				writer.Write(data);
				writer.Close();
				file.Close();
			} catch {
			}
		}

		public static bool FileOrDirectoryExists(string path) {
			return File.Exists(path) || Directory.Exists(path);
		}

		public static bool CreateFolder(string path) {
			if (Directory.Exists(path))
				return true;

			string parentDir = string.Empty;
			try {
				parentDir = new FileInfo(path).Directory.FullName;
			} catch {
				return false;
			}

			if (Directory.Exists(parentDir)) {
				try {
					Directory.CreateDirectory(path);
					return true;
				} catch {
					return false;
				}
			} else {
				// Recurses upward until an existing ancestor is found, then creates each level on
				// the way back down.
				bool success = CreateFolder(parentDir);
				if (!success)
					return false;

				try {
					Directory.CreateDirectory(path);
					return true;
				} catch {
					return false;
				}
			}
		}

		public static bool DeleteFile(string path) {
			try {
				if (File.Exists(path))
					File.Delete(path);
				else if (Directory.Exists(path))
					Directory.Delete(path, true);

				return true;
			} catch {
				return false;
			}
		}

		public static bool Rename(string path, string newName) {
			try {
				string originalExtension = Path.GetExtension(path);
				if (originalExtension != Path.GetExtension(newName))
					newName += originalExtension;

				File.Move(path, PathUtil.CombinePaths(PathUtil.GetFileParentPath(path), newName));
				return true;
			} catch {
				return false;
			}
		}
	}
}
