// Engine stand-in: UnityEngine.Networking.UnityWebRequest and its async operation, over System.Net.Http.
// http(s) requests run on a background task that stores the whole result and then completes the operation;
// file: URLs (and plain absolute paths) are read from disk at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
	}

	public class UnityWebRequest : IDisposable
	{
		public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT";
		internal const int DefaultTimeout = 30;
		internal const string UserAgent = "UnityPlayer/2019.4.40f1 (UnityWebRequest/1.0, libcurl/7.80.0-DEV)";

		static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler
		{
			UseProxy = false,
			AllowAutoRedirect = true,
			MaxAutomaticRedirections = 32,
			AutomaticDecompression = DecompressionMethods.All,
			UseCookies = true,
			CookieContainer = new CookieContainer(),
			ConnectTimeout = TimeSpan.FromSeconds(DefaultTimeout),
		}) { Timeout = Timeout.InfiniteTimeSpan };

		string m_Url = "";
		string m_Method = kHttpVerbGET;
		readonly Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		DownloadHandler m_DownloadHandler;
		UploadHandler m_UploadHandler;
		UnityWebRequestAsyncOperation m_Op;
		CancellationTokenSource m_Cancel;
		bool m_Sent, m_Disposed;
		volatile bool m_Done, m_Aborted;
		long m_ResponseCode;
		string m_Error;
		bool m_NetworkError;

		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
		{
			this.url = url; this.method = method; m_DownloadHandler = downloadHandler; m_UploadHandler = uploadHandler;
		}

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }

		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), null);
			if (formData != null)
			{
				byte[] data = formData.data;
				if (data.Length > 0) r.m_UploadHandler = new UploadHandlerRaw(data);
				foreach (KeyValuePair<string, string> h in formData.headers) r.SetRequestHeader(h.Key, h.Value);
			}
			return r;
		}

		// ---------------- request ----------------
		public string url
		{
			get { return m_Url; }
			set { CheckNotSent(); m_Url = MakeUrl(value); }
		}
		public string method
		{
			get { return m_Method; }
			set { CheckNotSent(); if (string.IsNullOrEmpty(value)) throw new ArgumentException("Cannot set a UnityWebRequest's method to an empty or null string"); m_Method = value.ToUpperInvariant(); }
		}
		public int timeout { get; set; }
		/// <summary>
		/// Stored but never read: the request body is always sent whole, whereas Unity's
		/// chunkedTransfer switches uploads to chunked encoding.
		/// </summary>
		public bool chunkedTransfer { get; set; }
		public DownloadHandler downloadHandler { get { return m_DownloadHandler; } set { CheckNotSent(); m_DownloadHandler = value; } }

		public void SetRequestHeader(string name, string value)
		{
			if (string.IsNullOrEmpty(name)) throw new ArgumentException("Cannot set a Request Header with a null or empty name");
			if (value == null) throw new ArgumentException("Cannot set a Request header with a null");
			if (m_Sent) throw new InvalidOperationException("UnityWebRequest has already been sent and its request headers cannot be altered");
			m_RequestHeaders[name] = value;
		}

		// ---------------- result ----------------
		public bool isDone { get { return m_Done; } }
		public bool isNetworkError { get { return m_Done && m_NetworkError; } }
		public bool isHttpError { get { return m_Done && !m_NetworkError && m_ResponseCode >= 400; } }
		public string error { get { return m_Done ? m_Error : null; } }

		// ---------------- sending ----------------
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (m_Disposed) throw new ObjectDisposedException("UnityWebRequest");
			if (m_Sent) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin sending the request again");
			m_Sent = true;
			m_Op = new UnityWebRequestAsyncOperation { webRequest = this };
			Uri uri;
			if (m_Url.Length == 0 || !Uri.TryCreate(m_Url, UriKind.Absolute, out uri)) { Fail("Malformed URL"); return m_Op; }
			// The file is read inside this call, so isDone is already true when SendWebRequest
			// returns, whereas Unity completes the operation on a later frame.
			if (uri.IsFile) { ReadLocal(uri.LocalPath); return m_Op; }
			if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) { Fail("Unsupported Protocol"); return m_Op; }
			HttpRequestMessage msg = BuildMessage(uri);
			// A timeout of 0 or less gives 30 seconds here, whereas Unity's default of 0 means no
			// timeout. The limit covers connecting, sending and reading the whole body, and
			// running out reports "Request timeout" because m_Aborted stays false.
			CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : DefaultTimeout));
			m_Cancel = cts;
			DownloadHandler dh = m_DownloadHandler;
			Task.Run(() => Transfer(msg, cts, dh));
			return m_Op;
		}

		public void Abort()
		{
			if (!m_Sent || m_Done) return;
			m_Aborted = true;
			try { if (m_Cancel != null) m_Cancel.Cancel(); } catch (ObjectDisposedException) { }
		}

		public void Dispose()
		{
			if (m_Disposed) return;
			Abort();
			m_Disposed = true;
			if (m_DownloadHandler != null) m_DownloadHandler.Dispose();
			if (m_UploadHandler != null) m_UploadHandler.Dispose();
		}

		HttpRequestMessage BuildMessage(Uri uri)
		{
			HttpRequestMessage msg = new HttpRequestMessage(new HttpMethod(m_Method), uri) { Version = HttpVersion.Version11 };
			byte[] body = m_UploadHandler != null ? m_UploadHandler.data : null;
			if (body != null || m_Method == kHttpVerbPOST || m_Method == kHttpVerbPUT)
			{
				msg.Content = new ByteArrayContent(body ?? new byte[0]);
				string type;
				if (!m_RequestHeaders.TryGetValue("Content-Type", out type) && body != null)
					type = m_UploadHandler.contentType ?? "application/octet-stream";
				if (type != null) msg.Content.Headers.TryAddWithoutValidation("Content-Type", type);
			}
			foreach (KeyValuePair<string, string> h in m_RequestHeaders)
			{
				if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) continue;
				if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)) { if (msg.Content != null) msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
				else msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
			}
			if (!m_RequestHeaders.ContainsKey("User-Agent")) msg.Headers.TryAddWithoutValidation("User-Agent", UserAgent);
			return msg;
		}

		// Runs on a worker thread: stores the whole result, then completes (isDone turns true last).
		async Task Transfer(HttpRequestMessage msg, CancellationTokenSource cts, DownloadHandler dh)
		{
			try
			{
				using (msg)
				using (HttpResponseMessage resp = await s_Client.SendAsync(msg, HttpCompletionOption.ResponseContentRead, cts.Token).ConfigureAwait(false))
				{
					byte[] body = await resp.Content.ReadAsByteArrayAsync(cts.Token).ConfigureAwait(false);
					Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					foreach (var h in resp.Headers) headers[h.Key] = string.Join(", ", h.Value);
					foreach (var h in resp.Content.Headers) headers[h.Key] = string.Join(", ", h.Value);
					int code = (int)resp.StatusCode;
					m_ResponseCode = code;
					if (code >= 400) m_Error = "HTTP/1.1 " + code + " " + StatusText(code, resp.ReasonPhrase);
					string type;
					headers.TryGetValue("Content-Type", out type);
					if (dh != null) dh.Internal_Receive(body, type, code < 400);
				}
			}
			catch (OperationCanceledException) { SetNetworkError(m_Aborted ? "Request aborted" : "Request timeout", dh); }
			catch (HttpRequestException e) { SetNetworkError(NetworkErrorText(e), dh); }
			catch (Exception) { SetNetworkError("Unknown Error", dh); }
			finally
			{
				cts.Dispose();
				Complete();
			}
		}

		void ReadLocal(string path)
		{
			byte[] bytes = null;
			try { if (File.Exists(path)) bytes = File.ReadAllBytes(path); }
			catch (IOException) { }
			catch (UnauthorizedAccessException) { }
			if (bytes == null) { Fail("Cannot connect to destination host"); return; }
			if (m_DownloadHandler != null) m_DownloadHandler.Internal_Receive(bytes, null, true);
			Complete();
		}

		void SetNetworkError(string text, DownloadHandler dh)
		{
			m_NetworkError = true;
			m_ResponseCode = 0;
			m_Error = text;
			if (dh != null) dh.Internal_Receive(new byte[0], null, false);
		}
		void Fail(string text) { SetNetworkError(text, m_DownloadHandler); Complete(); }

		void Complete()
		{
			m_Done = true;
			m_Op.Internal_Complete();
		}

		void CheckNotSent() { if (m_Sent) throw new InvalidOperationException("UnityWebRequest has already been sent; its properties cannot be altered"); }

		static string NetworkErrorText(HttpRequestException e)
		{
			for (Exception x = e; x != null; x = x.InnerException)
			{
				SocketException s = x as SocketException;
				if (s == null) continue;
				if (s.SocketErrorCode == SocketError.HostNotFound || s.SocketErrorCode == SocketError.NoData || s.SocketErrorCode == SocketError.TryAgain) return "Cannot resolve destination host";
				if (s.SocketErrorCode == SocketError.TimedOut) return "Request timeout";
				return "Cannot connect to destination host";
			}
			return e.HttpRequestError == HttpRequestError.NameResolutionError ? "Cannot resolve destination host" : "Cannot connect to destination host";
		}

		internal static string StatusText(int code, string reason)
		{
			switch (code)
			{
				case 400: return "Bad Request";
				case 401: return "Unauthorized";
				case 402: return "Payment Required";
				case 403: return "Forbidden";
				case 404: return "Not Found";
				case 405: return "Method Not Allowed";
				case 406: return "Not Acceptable";
				case 407: return "Proxy Authentication Required";
				case 408: return "Request Timeout";
				case 409: return "Conflict";
				case 410: return "Gone";
				case 411: return "Length Required";
				case 412: return "Precondition Failed";
				case 413: return "Request Entity Too Large";
				case 414: return "Request-URI Too Long";
				case 415: return "Unsupported Media Type";
				case 416: return "Requested Range Not Satisfiable";
				case 417: return "Expectation Failed";
				case 500: return "Internal Server Error";
				case 501: return "Not Implemented";
				case 502: return "Bad Gateway";
				case 503: return "Service Unavailable";
				case 504: return "Gateway Timeout";
				case 505: return "HTTP Version Not Supported";
			}
			return string.IsNullOrEmpty(reason) ? "Unknown HTTP Error" : reason;
		}

		static readonly Regex s_Scheme = new Regex(@"^[A-Za-z][A-Za-z0-9+.\-]*:");
		static readonly Regex s_HostPort = new Regex(@"^[^/:]+:\d+(/|$)");

		// As Unity's url setter: a scheme-less address gets http://, a plain absolute path is a local file;
		// the result is the escaped absolute URI (spaces as %20, surrounding blanks dropped).
		internal static string MakeUrl(string u)
		{
			if (string.IsNullOrEmpty(u)) return "";
			string t = u.Trim();
			if (t.Length == 0) return "";
			Uri uri;
			if (t[0] == '/' && !t.StartsWith("//", StringComparison.Ordinal)) return Uri.TryCreate(t, UriKind.Absolute, out uri) ? uri.AbsoluteUri : t;
			if (t.StartsWith("file:", StringComparison.OrdinalIgnoreCase) && !Uri.TryCreate(t, UriKind.Absolute, out uri))
			{
				// file:/path or file:///path with characters that Uri does not take as they are (spaces): go by the path
				string path = t.Substring(5);
				if (path.StartsWith("//", StringComparison.Ordinal)) path = path.Substring(2);
				if (path.StartsWith("localhost/", StringComparison.OrdinalIgnoreCase)) path = path.Substring(9);
				return Uri.TryCreate(Uri.UnescapeDataString(path), UriKind.Absolute, out uri) ? uri.AbsoluteUri : t;
			}
			if (t.StartsWith("//", StringComparison.Ordinal)) t = "http:" + t;
			else if (!s_Scheme.IsMatch(t) || s_HostPort.IsMatch(t)) t = "http://" + t;
			return Uri.TryCreate(t, UriKind.Absolute, out uri) ? uri.AbsoluteUri : t;
		}
	}

	// ---------------- handlers ----------------
	public abstract class DownloadHandler : IDisposable
	{
		internal byte[] m_Data;
		internal string m_ContentType;
		internal bool m_Ok;
		internal volatile bool m_Complete;

		public byte[] data { get { return GetData(); } }
		public string text { get { return GetText(); } }

		protected virtual byte[] GetData() { return m_Data; }
		protected virtual string GetText()
		{
			byte[] d = GetData();
			return d != null && d.Length > 0 ? GetTextEncoder().GetString(d) : "";
		}
		public virtual void Dispose() { }

		System.Text.Encoding GetTextEncoder()
		{
			if (m_ContentType != null)
			{
				Match m = Regex.Match(m_ContentType, @"charset\s*=\s*""?([^"";\s]+)", RegexOptions.IgnoreCase);
				if (m.Success) { try { return System.Text.Encoding.GetEncoding(m.Groups[1].Value); } catch (ArgumentException) { } }
			}
			return System.Text.Encoding.UTF8;
		}

		// Called once by the request (on its worker thread) with the whole body.
		internal virtual void Internal_Receive(byte[] body, string contentType, bool ok)
		{
			m_Data = body;
			m_ContentType = contentType;
			m_Ok = ok;
			m_Complete = true;
		}

		internal static T GetCheckedDownloader<T>(UnityWebRequest www) where T : DownloadHandler
		{
			if (www == null) throw new NullReferenceException("Cannot get content from a null UnityWebRequest object");
			if (!www.isDone) throw new InvalidOperationException("Cannot get content from an unfinished UnityWebRequest object");
			if (www.isNetworkError) throw new InvalidOperationException(www.error);
			return (T)www.downloadHandler;
		}
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler { }

	public sealed class DownloadHandlerTexture : DownloadHandler
	{
		readonly bool m_Readable = true;
		Texture2D m_Texture;
		public DownloadHandlerTexture(bool readable) { m_Readable = readable; }

		// Built on first use (on the main thread) from the downloaded bytes, as Texture2D.LoadImage does.
		public Texture2D texture
		{
			get
			{
				if (m_Texture == null && m_Complete)
				{
					m_Texture = new Texture2D(2, 2);
					m_Texture.LoadImage(m_Data ?? new byte[0], !m_Readable);
				}
				return m_Texture;
			}
		}
		public static Texture2D GetContent(UnityWebRequest www) { return GetCheckedDownloader<DownloadHandlerTexture>(www).texture; }
	}

	public sealed class DownloadHandlerAssetBundle : DownloadHandler
	{
		readonly string m_Url;
		AssetBundle m_Bundle;
		/// <summary>
		/// The CRC and version are ignored: unlike Unity's handler, this stub does no checksum
		/// check and no caching by version.
		/// </summary>
		public DownloadHandlerAssetBundle(string url, uint crc) { m_Url = url; }
		public DownloadHandlerAssetBundle(string url, uint version, uint crc) { m_Url = url; }

		// The stand-in takes any successfully downloaded bytes as a bundle named after the last part of the URL.
		public AssetBundle assetBundle
		{
			get
			{
				if (m_Bundle == null && m_Complete && m_Ok && m_Data != null) m_Bundle = AssetBundle.Internal_Create(AssetBundle.NameFromPath(m_Url), m_Data);
				return m_Bundle;
			}
		}
		protected override string GetText() { throw new NotSupportedException("Raw text access is not supported for asset bundles"); }
		protected override byte[] GetData() { throw new NotSupportedException("Raw data access is not supported for asset bundles"); }
		public static AssetBundle GetContent(UnityWebRequest www) { return GetCheckedDownloader<DownloadHandlerAssetBundle>(www).assetBundle; }
	}

	public abstract class UploadHandler : IDisposable
	{
		internal byte[] m_Data;
		public byte[] data { get { return m_Data; } }
		public string contentType { get; set; }
		public virtual void Dispose() { }
	}

	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data) { m_Data = data; }
	}

	public static class UnityWebRequestTexture
	{
		public static UnityWebRequest GetTexture(string uri) { return GetTexture(uri, false); }
		public static UnityWebRequest GetTexture(string uri, bool nonReadable) { return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(!nonReadable), null); }
	}

	public static class UnityWebRequestAssetBundle
	{
		public static UnityWebRequest GetAssetBundle(string uri) { return GetAssetBundle(uri, 0u); }
		public static UnityWebRequest GetAssetBundle(string uri, uint crc) { return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAssetBundle(uri, crc), null); }
		public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) { return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAssetBundle(uri, version, crc), null); }
	}
}
