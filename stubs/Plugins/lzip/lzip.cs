// Stand-in of the zip native plugin's lzip class: the members src/ calls, written from those callers.
using System;
using System.IO;
using System.IO.Compression;

// Zip archives through System.IO.Compression.
public class lzip
{
	// Extracts one entry of a zip archive (the file `zipArchive`, or the bytes `buffer` when given)
	// to `outPath`. progress[0], when given, counts the entries written. Returns 1 on success,
	// -1 when the archive cannot be read, -2 when the entry is not in it, -3 when the output cannot
	// be written.
	public static int extract_entry(string zipArchive, string entry, string outPath, byte[] buffer, int[] progress)
	{
		Stream source = null;
		try
		{
			source = buffer != null ? (Stream)new MemoryStream(buffer, false) : File.OpenRead(zipArchive);
		}
		catch (Exception)
		{
			return -1;
		}
		using (source)
		{
			ZipArchive zip;
			try { zip = new ZipArchive(source, ZipArchiveMode.Read); }
			catch (Exception) { return -1; }
			using (zip)
			{
				string wanted = (entry ?? "").Replace('\\', '/');
				ZipArchiveEntry found = zip.GetEntry(wanted);
				if (found == null)
				{
					foreach (ZipArchiveEntry e in zip.Entries)
					{
						if (string.Equals(e.FullName, wanted, StringComparison.OrdinalIgnoreCase)) { found = e; break; }
					}
				}
				if (found == null)
					return -2;
				try
				{
					string dir = Path.GetDirectoryName(outPath);
					if (!string.IsNullOrEmpty(dir))
						Directory.CreateDirectory(dir);
					found.ExtractToFile(outPath, true);
				}
				catch (Exception)
				{
					return -3;
				}
				if (progress != null && progress.Length > 0)
					progress[0]++;
				return 1;
			}
		}
	}
}
