// Engine stand-in: Texture, Texture2D (real pixels, row 0 = bottom as Unity stores them; PNG/JPG through
// SixLabors.ImageSharp), RenderTexture (a pixel buffer that Camera.Render fills), MovieTexture, GUITexture, Graphics.
using System;
using System.Collections.Generic;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine
{
	/// <summary>
	/// Textures keep their pictures as Color32 arrays in main memory, with row 0 at the bottom, not
	/// in GPU memory. Pixel reads and writes, raw-data conversion, PNG/JPG encoding, Graphics.Blit,
	/// ReadPixels and PackTextures all read or write those arrays directly. A RenderTexture is a
	/// CPU buffer that is created on first use.
	/// </summary>
	public enum TextureFormat
	{
		Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, RGBA4444 = 13, BGRA32 = 14,
		RHalf = 15, RGHalf = 16, RFloat = 18, RGFloat = 19, YUY2 = 21, BC4 = 26, BC5 = 27,
		PVRTC_RGB2 = 30, PVRTC_RGB4 = 32, ETC_RGB4 = 34, ETC2_RGB = 45, RG16 = 62, R8 = 63
	}
	public enum FilterMode { Point = 0, Bilinear = 1 }
	public enum TextureWrapMode { Repeat = 0, Mirror = 2, MirrorOnce = 3 }
	public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }
	public enum RenderTextureReadWrite { Default = 0, sRGB = 2 }

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public class Texture : Object
	{
		internal int m_Width, m_Height;
		TextureWrapMode m_WrapU, m_WrapV;

		public virtual int width { get { return m_Width; } set { throw new NotSupportedException("not implemented"); } }
		public virtual int height { get { return m_Height; } set { throw new NotSupportedException("not implemented"); } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public int anisoLevel { get; set; } = 1;
		public TextureWrapMode wrapMode { get { return m_WrapU; } set { m_WrapU = m_WrapV = value; } }
		public TextureWrapMode wrapModeU { get { return m_WrapU; } set { m_WrapU = value; } }
		public TextureWrapMode wrapModeV { get { return m_WrapV; } set { m_WrapV = value; } }
		public virtual int mipmapCount { get { return 1; } }

		// The pixels (row 0 = bottom) that Blit and ReadPixels copy from; null for a texture without a CPU picture.
		internal virtual Color32[] Internal_Pixels { get { return null; } }

		internal static int Wrap(int v, int size, TextureWrapMode mode)
		{
			if (size <= 0) return 0;
			switch (mode)
			{
				case TextureWrapMode.Repeat: v %= size; return v < 0 ? v + size : v;
				case TextureWrapMode.Mirror:
					{
						int p = size * 2;
						v %= p; if (v < 0) v += p;
						return v < size ? v : p - 1 - v;
					}
				case TextureWrapMode.MirrorOnce: v = v < 0 ? -v - 1 : v; return v >= size ? size - 1 : v;
				default: return v < 0 ? 0 : v >= size ? size - 1 : v;
			}
		}

		// Copies (scaling with point sampling at pixel centres) the picture of src into dst.
		internal static void Internal_CopyScaled(Color32[] src, int sw, int sh, Color32[] dst, int dw, int dh, Vector2 scale, Vector2 offset)
		{
			for (int y = 0; y < dh; y++)
			{
				float v = ((y + 0.5f) / dh) * scale.y + offset.y;
				int sy = Mathf.Clamp(Mathf.FloorToInt(v * sh), 0, sh - 1);
				for (int x = 0; x < dw; x++)
				{
					float u = ((x + 0.5f) / dw) * scale.x + offset.x;
					int sx = Mathf.Clamp(Mathf.FloorToInt(u * sw), 0, sw - 1);
					dst[y * dw + x] = src == null || sw <= 0 || sh <= 0 ? new Color32(0, 0, 0, 255) : src[sy * sw + sx];
				}
			}
		}
	}

	public sealed class Texture2D : Texture
	{
		internal Color32[] m_Pixels;
		TextureFormat m_Format;
		bool m_MipChain;
		bool m_Readable = true;

		static Texture2D s_White;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true, false) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
		{
			if (width <= 0 || height <= 0) throw new UnityException("Failed to create texture because of invalid parameters.");
			m_Format = textureFormat;
			m_MipChain = mipChain;
			Allocate(width, height);
		}

		// A new texture holds Unity's uninitialised grey (205, 205, 205, 205).
		void Allocate(int w, int h)
		{
			m_Width = w; m_Height = h;
			m_Pixels = new Color32[w * h];
			Color32 grey = Store(new Color32(205, 205, 205, 205));
			for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = grey;
		}

		public static Texture2D whiteTexture { get { if (!s_White) s_White = Filled(Color.white, "UnityWhite"); return s_White; } }
		internal static Texture2D Filled(Color c, string name)
		{
			Texture2D t = new Texture2D(4, 4, TextureFormat.RGBA32, false);
			t.name = name;
			Color32 c32 = c;
			for (int i = 0; i < t.m_Pixels.Length; i++) t.m_Pixels[i] = c32;
			return t;
		}

		public TextureFormat format { get { return m_Format; } }
		public override int mipmapCount { get { return m_MipChain ? 1 + (int)Math.Floor(Math.Log(Math.Max(m_Width, m_Height), 2)) : 1; } }
		public bool isReadable { get { return m_Readable; } }
		internal override Color32[] Internal_Pixels { get { return m_Pixels; } }

		static bool HasAlpha(TextureFormat f)
		{
			switch (f)
			{
				case TextureFormat.RGB24: case TextureFormat.RGB565: case TextureFormat.DXT1: case TextureFormat.R16: case TextureFormat.RHalf:
				case TextureFormat.RGHalf: case TextureFormat.RFloat: case TextureFormat.RGFloat: case TextureFormat.BC4: case TextureFormat.BC5:
				case TextureFormat.PVRTC_RGB2: case TextureFormat.PVRTC_RGB4: case TextureFormat.ETC_RGB4: case TextureFormat.ETC2_RGB:
				case TextureFormat.RG16: case TextureFormat.R8: case TextureFormat.YUY2:
					return false;
			}
			return true;
		}
		// What the texture's format keeps of a colour.
		Color32 Store(Color32 c)
		{
			if (m_Format == TextureFormat.Alpha8) return new Color32(255, 255, 255, c.a);
			if (!HasAlpha(m_Format)) c.a = 255;
			return c;
		}

		void CheckReadable()
		{
			if (!m_Readable) throw new UnityException("Texture '" + name + "' is not readable, the texture memory can not be accessed from scripts. You can make the texture readable in the Texture Import Settings.");
		}

		// ---- pixels ----
		public Color GetPixel(int x, int y)
		{
			CheckReadable();
			return m_Pixels[Wrap(y, m_Height, wrapModeV) * m_Width + Wrap(x, m_Width, wrapModeU)];
		}
		public Color[] GetPixels() { return GetPixels(0, 0, m_Width, m_Height); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			CheckReadable();
			if (blockWidth < 0 || blockHeight < 0 || x < 0 || y < 0 || x + blockWidth > m_Width || y + blockHeight > m_Height)
				throw new ArgumentException("Texture rectangle is out of bounds (" + x + " + " + blockWidth + " > " + m_Width + " or " + y + " + " + blockHeight + " > " + m_Height + ")");
			Color[] r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = m_Pixels[(y + j) * m_Width + x + i];
			return r;
		}

		public void SetPixel(int x, int y, Color color)
		{
			CheckReadable();
			m_Pixels[Wrap(y, m_Height, wrapModeV) * m_Width + Wrap(x, m_Width, wrapModeU)] = Store(color);
		}
		public void SetPixels(Color[] colors) { SetPixels(0, 0, m_Width, m_Height, colors); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			CheckReadable();
			if (colors == null) throw new ArgumentNullException("colors");
			if (blockWidth < 0 || blockHeight < 0 || x < 0 || y < 0 || x + blockWidth > m_Width || y + blockHeight > m_Height)
				throw new ArgumentException("Texture2D.SetPixels: texture rect out of bounds (" + x + ", " + y + ", " + blockWidth + ", " + blockHeight + ") in a " + m_Width + "x" + m_Height + " texture");
			if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than the size of data to be filled.");
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) m_Pixels[(y + j) * m_Width + x + i] = Store(colors[j * blockWidth + i]);
		}

		public void Apply() { Apply(true, false); }
		public void Apply(bool updateMipmaps) { Apply(updateMipmaps, false); }
		/// <summary>
		/// Only the readable flag changes here: no pixels are uploaded and no mip levels are built.
		/// Unity copies the pixels to the GPU on Apply and recalculates the mip levels when
		/// updateMipmaps is true. Since every reader here uses m_Pixels directly, a SetPixel result
		/// is visible without calling Apply.
		/// </summary>
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { if (makeNoLongerReadable) m_Readable = false; }

		// Like Unity, Resize reallocates: the old picture is not kept.
		public bool Resize(int width, int height) { return Resize(width, height, m_Format, m_MipChain); }
		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
		{
			if (width <= 0 || height <= 0) return false;
			m_Format = format; m_MipChain = hasMipMap;
			Allocate(width, height);
			return true;
		}

		// ---- raw data (mip 0 only), laid out as the format stores it ----
		int BytesPerPixel
		{
			get
			{
				switch (m_Format)
				{
					case TextureFormat.Alpha8: case TextureFormat.R8: return 1;
					case TextureFormat.RGB24: return 3;
					case TextureFormat.RGB565: case TextureFormat.ARGB4444: case TextureFormat.RGBA4444: case TextureFormat.RG16: case TextureFormat.R16: return 2;
					default: return 4;
				}
			}
		}
		/// <summary>
		/// The array is always width × height × BytesPerPixel bytes long. For a texture with a mip
		/// chain, Unity's array also holds the smaller levels. Unity returns block-compressed data
		/// for formats such as DXT1 or ETC_RGB4, while here those formats fall into the default
		/// four-byte RGBA layout.
		/// </summary>
		public byte[] GetRawTextureData()
		{
			int bpp = BytesPerPixel;
			byte[] b = new byte[m_Pixels.Length * bpp];
			for (int i = 0, o = 0; i < m_Pixels.Length; i++, o += bpp)
			{
				Color32 c = m_Pixels[i];
				switch (m_Format)
				{
					case TextureFormat.Alpha8: b[o] = c.a; break;
					case TextureFormat.R8: b[o] = c.r; break;
					case TextureFormat.RGB24: b[o] = c.r; b[o + 1] = c.g; b[o + 2] = c.b; break;
					case TextureFormat.RG16: b[o] = c.r; b[o + 1] = c.g; break;
					case TextureFormat.R16: b[o] = c.r; b[o + 1] = c.r; break;
					case TextureFormat.RGB565:
						{
							int v = ((c.r >> 3) << 11) | ((c.g >> 2) << 5) | (c.b >> 3);
							b[o] = (byte)v; b[o + 1] = (byte)(v >> 8); break;
						}
					case TextureFormat.ARGB4444:
						{
							int v = ((c.a >> 4) << 12) | ((c.r >> 4) << 8) | ((c.g >> 4) << 4) | (c.b >> 4);
							b[o] = (byte)v; b[o + 1] = (byte)(v >> 8); break;
						}
					case TextureFormat.RGBA4444:
						{
							int v = ((c.r >> 4) << 12) | ((c.g >> 4) << 8) | ((c.b >> 4) << 4) | (c.a >> 4);
							b[o] = (byte)v; b[o + 1] = (byte)(v >> 8); break;
						}
					case TextureFormat.ARGB32: b[o] = c.a; b[o + 1] = c.r; b[o + 2] = c.g; b[o + 3] = c.b; break;
					case TextureFormat.BGRA32: b[o] = c.b; b[o + 1] = c.g; b[o + 2] = c.r; b[o + 3] = c.a; break;
					default: b[o] = c.r; b[o + 1] = c.g; b[o + 2] = c.b; b[o + 3] = c.a; break;
				}
			}
			return b;
		}
		public void LoadRawTextureData(byte[] data)
		{
			int bpp = BytesPerPixel;
			if (data == null || data.Length < m_Pixels.Length * bpp) throw new UnityException("LoadRawTextureData: not enough data provided (will result in overread).");
			for (int i = 0, o = 0; i < m_Pixels.Length; i++, o += bpp)
			{
				Color32 c;
				switch (m_Format)
				{
					case TextureFormat.Alpha8: c = new Color32(255, 255, 255, data[o]); break;
					case TextureFormat.R8: c = new Color32(data[o], 0, 0, 255); break;
					case TextureFormat.RGB24: c = new Color32(data[o], data[o + 1], data[o + 2], 255); break;
					case TextureFormat.RG16: c = new Color32(data[o], data[o + 1], 0, 255); break;
					case TextureFormat.R16: c = new Color32(data[o + 1], 0, 0, 255); break;
					case TextureFormat.RGB565:
						{
							int v = data[o] | (data[o + 1] << 8);
							c = new Color32((byte)(((v >> 11) & 31) * 255 / 31), (byte)(((v >> 5) & 63) * 255 / 63), (byte)((v & 31) * 255 / 31), 255); break;
						}
					case TextureFormat.ARGB4444:
						{
							int v = data[o] | (data[o + 1] << 8);
							c = new Color32((byte)(((v >> 8) & 15) * 17), (byte)(((v >> 4) & 15) * 17), (byte)((v & 15) * 17), (byte)(((v >> 12) & 15) * 17)); break;
						}
					case TextureFormat.RGBA4444:
						{
							int v = data[o] | (data[o + 1] << 8);
							c = new Color32((byte)(((v >> 12) & 15) * 17), (byte)(((v >> 8) & 15) * 17), (byte)(((v >> 4) & 15) * 17), (byte)((v & 15) * 17)); break;
						}
					case TextureFormat.ARGB32: c = new Color32(data[o + 1], data[o + 2], data[o + 3], data[o]); break;
					case TextureFormat.BGRA32: c = new Color32(data[o + 2], data[o + 1], data[o], data[o + 3]); break;
					default: c = new Color32(data[o], data[o + 1], data[o + 2], data[o + 3]); break;
				}
				m_Pixels[i] = c;
			}
		}

		// ---- image files ----
		// PNG (and the other formats ImageSharp reads) load as ARGB32, JPG as RGB24; the size follows the image.
		public bool LoadImage(byte[] data) { return LoadImage(data, false); }
		public bool LoadImage(byte[] data, bool markNonReadable)
		{
			Image<Rgba32> img = null;
			try
			{
				IImageFormat fmt;
				if (data == null || data.Length == 0) throw new InvalidDataException();
				img = Image.Load<Rgba32>(data, out fmt);
				m_Format = fmt is JpegFormat ? TextureFormat.RGB24 : TextureFormat.ARGB32;
				int w = img.Width, h = img.Height;
				m_Width = w; m_Height = h;
				Color32[] px = new Color32[w * h];
				img.ProcessPixelRows(acc =>
				{
					for (int y = 0; y < h; y++)
					{
						Span<Rgba32> row = acc.GetRowSpan(y);
						int o = (h - 1 - y) * w;
						for (int x = 0; x < w; x++) { Rgba32 p = row[x]; px[o + x] = Store(new Color32(p.R, p.G, p.B, p.A)); }
					}
				});
				m_Pixels = px;
				m_Readable = !markNonReadable;
				return true;
			}
			catch (Exception)
			{
				// Unity leaves an 8x8 question-mark picture; here an 8x8 red one.
				m_Format = TextureFormat.RGBA32;
				Allocate(8, 8);
				for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = new Color32(255, 0, 0, 255);
				return false;
			}
			finally { if (img != null) img.Dispose(); }
		}

		Image<Rgba32> ToImage()
		{
			CheckReadable();
			int w = m_Width, h = m_Height;
			Rgba32[] data = new Rgba32[w * h];
			for (int y = 0; y < h; y++)
			{
				int src = (h - 1 - y) * w, dst = y * w;
				for (int x = 0; x < w; x++) { Color32 c = m_Pixels[src + x]; data[dst + x] = new Rgba32(c.r, c.g, c.b, c.a); }
			}
			return Image.LoadPixelData<Rgba32>(data, w, h);
		}
		public byte[] EncodeToPNG()
		{
			using (Image<Rgba32> img = ToImage())
			using (MemoryStream ms = new MemoryStream())
			{
				img.Save(ms, new PngEncoder { ColorType = HasAlpha(m_Format) ? PngColorType.RgbWithAlpha : PngColorType.Rgb, BitDepth = PngBitDepth.Bit8 });
				return ms.ToArray();
			}
		}
		public byte[] EncodeToJPG() { return EncodeToJPG(75); }
		public byte[] EncodeToJPG(int quality)
		{
			using (Image<Rgba32> img = ToImage())
			using (MemoryStream ms = new MemoryStream())
			{
				img.Save(ms, new JpegEncoder { Quality = Mathf.Clamp(quality, 1, 100) });
				return ms.ToArray();
			}
		}

		// ---- reading the screen or the active render texture ----
		public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			CheckReadable();
			RenderTexture rt = RenderTexture.active;
			int sw = rt != null ? rt.width : Screen.width, sh = rt != null ? rt.height : Screen.height;
			int sx = (int)source.x, sy = (int)source.y, w = (int)source.width, h = (int)source.height;
			if (sx < 0 || sy < 0 || sx + w > sw || sy + h > sh || destX < 0 || destY < 0 || destX + w > m_Width || destY + h > m_Height)
				Debug.LogError("Trying to read pixel out of bounds");
			int x0 = Math.Max(Math.Max(sx, 0), sx - destX), y0 = Math.Max(Math.Max(sy, 0), sy - destY);
			int x1 = Math.Min(Math.Min(sx + w, sw), sx - destX + m_Width), y1 = Math.Min(Math.Min(sy + h, sh), sy - destY + m_Height);
			if (x1 <= x0 || y1 <= y0) return;
			int rw = x1 - x0, rh = y1 - y0;
			Color32[] region;
			if (rt != null)
			{
				Color32[] buf = rt.Internal_Buffer();
				region = new Color32[rw * rh];
				for (int j = 0; j < rh; j++) Array.Copy(buf, (y0 + j) * sw + x0, region, j * rw, rw);
			}
			else region = Camera.Internal_ReadScreen(x0, y0, rw, rh);
			for (int j = 0; j < rh; j++)
			{
				int o = (destY + y0 - sy + j) * m_Width + destX + x0 - sx;
				for (int i = 0; i < rw; i++) m_Pixels[o + i] = Store(region[j * rw + i]);
			}
		}

		// ---- atlas ----
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize) { return PackTextures(textures, padding, maximumAtlasSize, false); }
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize, bool makeNoLongerReadable)
		{
			if (textures == null) throw new ArgumentNullException("textures");
			// the same texture twice gets one place
			List<Texture2D> unique = new List<Texture2D>();
			int[] slot = new int[textures.Length];
			for (int i = 0; i < textures.Length; i++)
			{
				int k = -1;
				for (int u = 0; u < unique.Count; u++) if (ReferenceEquals(unique[u], textures[i])) { k = u; break; }
				if (k < 0) { k = unique.Count; unique.Add(textures[i]); }
				slot[i] = k;
			}
			int n = unique.Count;
			int[] tw = new int[n], th = new int[n];
			for (int i = 0; i < n; i++) { tw[i] = unique[i] ? unique[i].width : 0; th[i] = unique[i] ? unique[i].height : 0; }
			int max = Math.Max(1, maximumAtlasSize);
			float scale = 1f;
			int[] px = new int[n], py = new int[n], sw = new int[n], sh = new int[n];
			int atlasW = 0, atlasH = 0;
			for (int attempt = 0; attempt < 16; attempt++, scale *= 0.5f)
			{
				for (int i = 0; i < n; i++) { sw[i] = tw[i] == 0 ? 0 : Math.Max(1, (int)(tw[i] * scale)); sh[i] = th[i] == 0 ? 0 : Math.Max(1, (int)(th[i] * scale)); }
				if (FitAtlas(sw, sh, padding, max, px, py, out atlasW, out atlasH)) break;
				atlasW = 0;
			}
			if (atlasW == 0) { atlasW = atlasH = 1; for (int i = 0; i < n; i++) { sw[i] = sh[i] = 0; px[i] = py[i] = 0; } }
			m_Width = atlasW; m_Height = atlasH;
			m_Pixels = new Color32[atlasW * atlasH];
			for (int i = 0; i < n; i++)
			{
				if (sw[i] == 0 || sh[i] == 0) continue;
				Color32[] part = new Color32[sw[i] * sh[i]];
				Internal_CopyScaled(unique[i].m_Pixels, tw[i], th[i], part, sw[i], sh[i], Vector2.one, Vector2.zero);
				for (int j = 0; j < sh[i]; j++)
					for (int x = 0; x < sw[i]; x++) m_Pixels[(py[i] + j) * atlasW + px[i] + x] = Store(part[j * sw[i] + x]);
			}
			if (makeNoLongerReadable) m_Readable = false;
			Rect[] rects = new Rect[textures.Length];
			for (int i = 0; i < textures.Length; i++)
			{
				int k = slot[i];
				rects[i] = new Rect((float)px[k] / atlasW, (float)py[k] / atlasH, (float)sw[k] / atlasW, (float)sh[k] / atlasH);
			}
			return rects;
		}

		// Shelf packing, tallest first, into the smallest power-of-two atlas (area, then squareness) that holds all.
		static bool FitAtlas(int[] w, int[] h, int padding, int max, int[] px, int[] py, out int atlasW, out int atlasH)
		{
			int n = w.Length;
			int[] order = new int[n];
			for (int i = 0; i < n; i++) order[i] = i;
			Array.Sort(order, (a, b) => h[b] != h[a] ? h[b].CompareTo(h[a]) : w[b].CompareTo(w[a]));
			List<(int, int)> sizes = new List<(int, int)>();
			for (int aw = 1; aw <= max; aw *= 2)
				for (int ah = 1; ah <= max; ah *= 2) sizes.Add((aw, ah));
			sizes.Sort((a, b) => a.Item1 * a.Item2 != b.Item1 * b.Item2 ? (a.Item1 * a.Item2).CompareTo(b.Item1 * b.Item2) : Math.Abs(a.Item1 - a.Item2).CompareTo(Math.Abs(b.Item1 - b.Item2)));
			foreach (var s in sizes)
			{
				int x = 0, y = 0, shelf = 0;
				bool ok = true;
				foreach (int i in order)
				{
					if (w[i] == 0 || h[i] == 0) { px[i] = py[i] = 0; continue; }
					if (w[i] > s.Item1) { ok = false; break; }
					if (x + w[i] > s.Item1) { x = 0; y += shelf + padding; shelf = 0; }
					if (y + h[i] > s.Item2) { ok = false; break; }
					px[i] = x; py[i] = y;
					x += w[i] + padding;
					if (h[i] > shelf) shelf = h[i];
				}
				if (ok) { atlasW = s.Item1; atlasH = s.Item2; return true; }
			}
			atlasW = atlasH = 0;
			return false;
		}

		internal override Object Internal_CloneAsset()
		{
			Texture2D t = (Texture2D)base.Internal_CloneAsset();
			t.m_Pixels = (Color32[])m_Pixels.Clone();
			return t;
		}
	}

	public class RenderTexture : Texture
	{
		static RenderTexture s_Active;
		static readonly List<RenderTexture> s_FreeTemporaries = new List<RenderTexture>();
		static int s_TempCount;
		[NonSerialized] Color32[] m_Buffer;
		bool m_Created;
		int m_Depth;
		RenderTextureFormat m_Format;
		bool m_Temporary;

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default, RenderTextureReadWrite.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
		{
			m_Width = width; m_Height = height; m_Depth = depth;
			m_Format = format == RenderTextureFormat.Default ? RenderTextureFormat.ARGB32 : format;
		}

		public override int width
		{
			get { return m_Width; }
			set { if (m_Created) { Debug.LogError("Setting width of already created render texture is not supported!"); return; } m_Width = value; }
		}
		public override int height
		{
			get { return m_Height; }
			set { if (m_Created) { Debug.LogError("Setting height of already created render texture is not supported!"); return; } m_Height = value; }
		}
		public int antiAliasing { get; set; } = 1;

		public bool Create()
		{
			if (m_Width <= 0 || m_Height <= 0) { Debug.LogError("RenderTexture.Create failed: width & height must be larger than 0"); return false; }
			if (m_Buffer == null || m_Buffer.Length != m_Width * m_Height) m_Buffer = new Color32[m_Width * m_Height];
			m_Created = true;
			return true;
		}
		public void Release() { m_Buffer = null; m_Created = false; }
		public bool IsCreated() { return m_Created && m_Buffer != null; }

		// The pixels (row 0 = bottom); a render texture that is used is created first, as Unity does.
		internal Color32[] Internal_Buffer()
		{
			if (!IsCreated()) Create();
			return m_Buffer ?? new Color32[0];
		}
		internal override Color32[] Internal_Pixels { get { return Internal_Buffer(); } }

		public static RenderTexture active
		{
			get { return s_Active ? s_Active : null; }
			set { s_Active = value; if (value != null && !value.IsCreated()) value.Create(); }
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite) { return GetTemporary(width, height, depthBuffer, format, readWrite, 1); }
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite, int antiAliasing)
		{
			RenderTextureFormat f = format == RenderTextureFormat.Default ? RenderTextureFormat.ARGB32 : format;
			for (int i = 0; i < s_FreeTemporaries.Count; i++)
			{
				RenderTexture t = s_FreeTemporaries[i];
				if (t && t.m_Width == width && t.m_Height == height && t.m_Depth == depthBuffer && t.m_Format == f && t.antiAliasing == antiAliasing)
				{
					s_FreeTemporaries.RemoveAt(i);
					return t;
				}
			}
			RenderTexture rt = new RenderTexture(width, height, depthBuffer, f, readWrite);
			rt.antiAliasing = antiAliasing;
			rt.m_Temporary = true;
			rt.name = "TempBuffer " + (++s_TempCount) + " " + width + "x" + height;
			rt.Create();
			return rt;
		}
		public static void ReleaseTemporary(RenderTexture temp)
		{
			if (temp == null || !temp.m_Temporary || s_FreeTemporaries.Contains(temp)) return;
			// A freed temporary stays in this pool for the rest of the run, and GetTemporary hands
			// it out again with its old pixels. Unity also pools temporaries, but it destroys ones
			// that have gone unused for a few frames.
			s_FreeTemporaries.Add(temp);
		}

		internal override Object Internal_CloneAsset()
		{
			RenderTexture t = (RenderTexture)base.Internal_CloneAsset();
			t.m_Buffer = null; t.m_Created = false; t.m_Temporary = false;
			return t;
		}
	}

	// Obsolete movie texture: nothing plays; it "plays" for its duration of game time.
	public sealed class MovieTexture : Texture
	{
		bool m_Playing;
		float m_StartTime, m_Duration;
		public void Play() { if (!m_Playing) m_StartTime = Time.time; m_Playing = true; }
		/// <summary>
		/// No member here sets m_Duration, so it stays 0. Without loop, isPlaying therefore reads
		/// false as soon as Play has run. In Unity, a playing movie reports true until it ends or
		/// is stopped.
		/// </summary>
		public bool isPlaying { get { return m_Playing && (loop || Time.time < m_StartTime + m_Duration); } }
		public bool loop { get; set; }
	}

	// Obsolete GUI texture element: holds its values.
	public sealed class GUITexture : Behaviour
	{
	}

	public sealed class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { Blit(source, dest, Vector2.one, Vector2.zero); }
		// Copies the source picture into dest (scaled to fit); to the screen (dest null) nothing is kept.
		public static void Blit(Texture source, RenderTexture dest, Vector2 scale, Vector2 offset)
		{
			if (dest == null || source == null) return;
			Color32[] dst = dest.Internal_Buffer();
			Internal_CopyScaledFrom(source, dst, dest.width, dest.height, scale, offset);
		}
		static void Internal_CopyScaledFrom(Texture source, Color32[] dst, int dw, int dh, Vector2 scale, Vector2 offset)
		{
			Color32[] src = source.Internal_Pixels;
			if (ReferenceEquals(src, dst)) src = (Color32[])src.Clone();
			Texture.Internal_CopyScaled(src, source.width, source.height, dst, dw, dh, scale, offset);
		}
	}
}
