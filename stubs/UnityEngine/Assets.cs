// Stand-in for Unity's assets and their loading (Resources, Texture, Texture2D, RenderTexture,
// AudioClip, Material): the Unity engine cannot be had here. Assets are read from the
// Assets/Resources folder beside the program: PNG for textures, WAV for clips.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		internal Texture2D(string name, int width, int height)
		{
			this.name = name;
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// The format and mipmap arguments are ignored in this stub; Unity allocates the texture in
		/// the requested format.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(string.Empty, width, height)
		{
		}

		/// <summary>Reads the active render texture's frame; nothing is rendered here, so it is blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
		}

		/// <summary>
		/// Apply does nothing in this stub, whereas Unity's Apply uploads changed pixels to the
		/// GPU.
		/// </summary>
		public void Apply()
		{
		}

		/// <summary>A real PNG of the texture's (blank, black) RGB pixels.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			WriteInt(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xffffffff;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] tail = new byte[4];
			WriteInt(tail, 0, (int)~crc);
			s.Write(tail, 0, 4);
		}
	}

	public class RenderTexture : Texture
	{
		/// <summary>
		/// The depth argument is ignored in this stub, and no render target is created.
		/// </summary>
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		public static RenderTexture active { get; set; }
	}

	public class AudioClip : Object
	{
		/// <summary>Length in seconds.</summary>
		public float length { get; private set; }

		internal AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class Material
	{
		public Texture mainTexture { get; set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }

		/// <summary>The PNG or WAV at Assets/Resources/path, or null when there is none.</summary>
		public static Object Load(string path)
		{
			// Only .png and .wav files are found in this stub, whereas Unity's Resources.Load
			// returns any asset type stored under a Resources folder.
			string file = Path.Combine(Root, "Resources", path);
			if (File.Exists(file + ".png")) return Read(file + ".png");
			if (File.Exists(file + ".wav")) return Read(file + ".wav");
			return null;
		}

		/// <summary>Every asset in the folder, sorted by name.</summary>
		public static Object[] LoadAll(string path)
		{
			string dir = Path.Combine(Root, "Resources", path);
			List<Object> found = new List<Object>();
			if (!Directory.Exists(dir)) return found.ToArray();
			List<string> files = new List<string>(Directory.GetFiles(dir));
			files.Sort(StringComparer.Ordinal);
			foreach (string f in files)
			{
				if (f.EndsWith(".png") || f.EndsWith(".wav")) found.Add(Read(f));
			}
			return found.ToArray();
		}

		static Object Read(string file)
		{
			Object asset;
			if (cache.TryGetValue(file, out asset)) return asset;
			byte[] b = File.ReadAllBytes(file);
			string name = Path.GetFileNameWithoutExtension(file);
			if (file.EndsWith(".png"))
			{
				// A texture loaded here keeps only its name and size, with no pixel data.
				asset = new Texture2D(name, BigEndian(b, 16), BigEndian(b, 20));
			}
			else
			{
				int byteRate = BitConverter.ToInt32(b, 28);
				int dataSize = BitConverter.ToInt32(b, 40);
				asset = new AudioClip(name, byteRate == 0 ? 0 : (float)dataSize / byteRate);
			}
			cache[file] = asset;
			return asset;
		}

		static int BigEndian(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
	}
}
