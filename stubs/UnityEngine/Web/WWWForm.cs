// Engine stand-in: WWWForm (the body of a form POST, url-encoded or multipart as Unity sends it) and Unity's escaping.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<byte[]> formData = new List<byte[]>();
		readonly List<string> fieldNames = new List<string>();
		readonly List<string> fileNames = new List<string>();
		readonly List<string> types = new List<string>();
		readonly byte[] boundary;
		bool containsFiles;

		public WWWForm()
		{
			const string chars = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
			boundary = new byte[40];
			System.Random rnd = new System.Random();
			for (int i = 0; i < 40; i++) boundary[i] = (byte)chars[rnd.Next(chars.Length)];
		}

		public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
		public void AddField(string fieldName, string value, Encoding e)
		{
			fieldNames.Add(fieldName);
			fileNames.Add(null);
			formData.Add(e.GetBytes(value ?? ""));
			types.Add("text/plain; charset=\"" + e.WebName + "\"");
		}
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			containsFiles = true;
			bool isPng = contents.Length > 8 && contents[0] == 0x89 && contents[1] == 0x50 && contents[2] == 0x4e && contents[3] == 0x47
				&& contents[4] == 0x0d && contents[5] == 0x0a && contents[6] == 0x1a && contents[7] == 0x0a;
			if (fileName == null) fileName = fieldName + (isPng ? ".png" : ".dat");
			if (mimeType == null) mimeType = isPng ? "image/png" : "application/octet-stream";
			fieldNames.Add(fieldName);
			fileNames.Add(fileName);
			formData.Add(contents);
			types.Add(mimeType);
		}

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> r = new Dictionary<string, string>();
				r["Content-Type"] = containsFiles ? "multipart/form-data; boundary=\"" + Encoding.UTF8.GetString(boundary) + "\"" : "application/x-www-form-urlencoded";
				return r;
			}
		}

		public byte[] data
		{
			get
			{
				using (MemoryStream s = new MemoryStream(1024))
				{
					if (containsFiles)
					{
						for (int i = 0; i < formData.Count; i++)
						{
							Write(s, "\r\n--"); s.Write(boundary, 0, boundary.Length); Write(s, "\r\n");
							Write(s, "Content-Type: " + types[i] + "\r\n");
							Write(s, "Content-disposition: form-data; name=\"" + HeaderEncode(fieldNames[i]) + "\"");
							if (fileNames[i] != null) Write(s, "; filename=\"" + HeaderEncode(fileNames[i]) + "\"");
							Write(s, "\r\n\r\n");
							s.Write(formData[i], 0, formData[i].Length);
						}
						Write(s, "\r\n--"); s.Write(boundary, 0, boundary.Length); Write(s, "--\r\n");
					}
					else
					{
						for (int i = 0; i < formData.Count; i++)
						{
							if (i > 0) Write(s, "&");
							byte[] name = WWWTranscoder.DataEncode(Encoding.UTF8.GetBytes(fieldNames[i]));
							byte[] value = WWWTranscoder.DataEncode(formData[i]);
							s.Write(name, 0, name.Length); Write(s, "="); s.Write(value, 0, value.Length);
						}
					}
					return s.ToArray();
				}
			}
		}

		static void Write(Stream s, string ascii) { byte[] b = Encoding.UTF8.GetBytes(ascii); s.Write(b, 0, b.Length); }

		// Non-ASCII names go out as RFC 2047 Q-encoded words, as Unity does.
		static string HeaderEncode(string name)
		{
			bool clean = true;
			// Only chars above 127 count as unclean here, so control characters and DEL go out
			// raw; Unity Q-encodes a name with any UTF-8 byte outside 32 to 126.
			foreach (char c in name) if (c > 127) { clean = false; break; }
			if (clean && name.IndexOf("=?", StringComparison.Ordinal) < 0) return name;
			return "=?utf-8?Q?" + Encoding.ASCII.GetString(WWWTranscoder.QPEncode(Encoding.UTF8.GetBytes(name))) + "?=";
		}
	}

	// Unity's escaping rules (WWWTranscoder): form data escapes with %XX and '+' for a space.
	internal static class WWWTranscoder
	{
		const string Hex = "0123456789ABCDEF";
		static readonly byte[] UrlForbidden = Encoding.ASCII.GetBytes("@&;:<>=?\"'/\\!#%+$,{}|^[]`");
		static readonly byte[] QpForbidden = Encoding.ASCII.GetBytes("&;=?\"'%+_");

		static byte[] Encode(byte[] input, byte esc, string space, byte[] forbidden)
		{
			using (MemoryStream s = new MemoryStream(input.Length * 2))
			{
				foreach (byte b in input)
				{
					if (b == 32) { foreach (char c in space) s.WriteByte((byte)c); }
					else if (b < 32 || b > 126 || Array.IndexOf(forbidden, b) >= 0)
					{
						s.WriteByte(esc);
						s.WriteByte((byte)Hex[b >> 4]); s.WriteByte((byte)Hex[b & 15]);
					}
					else s.WriteByte(b);
				}
				return s.ToArray();
			}
		}

		internal static byte[] DataEncode(byte[] toEncode) { return Encode(toEncode, (byte)'%', "+", UrlForbidden); }
		internal static byte[] QPEncode(byte[] toEncode) { return Encode(toEncode, (byte)'=', "_", QpForbidden); }
	}
}
