// Stand-in for Unity's Texture2D: a texture with its own pixels that can be set, read and saved as PNG.
// A texture loaded as art is a blank placeholder without pixels.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		Color[] _pixels = new Color[0];

		public TextureFormat format = TextureFormat.ARGB32;

		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
			: this(width, height, TextureFormat.ARGB32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			_width = width;
			_height = height;
			this.format = format;
			_pixels = new Color[Math.Max(0, width * height)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < _width && y < _height && _pixels.Length == _width * _height)
				_pixels[y * _width + x] = color;
		}

		public void Apply()
		{
			// Pixels are used straight from memory; there is no graphics card to upload to.
			if (_pixels.Length != _width * _height)
				_pixels = new Color[_width * _height];
		}

		// Copies from the screen, where the stand-in never draws: the area reads as opaque black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, Color.black);
		}

		// The pixels as a PNG file (8-bit RGBA, rows from the top).
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			WriteInt(header, 0, _width);
			WriteInt(header, 4, _height);
			header[8] = 8;
			header[9] = 6;
			WriteChunk(png, "IHDR", header);
			MemoryStream raw = new MemoryStream();
			for (int y = _height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < _width; x++)
				{
					Color c = _pixels.Length == _width * _height ? _pixels[y * _width + x] : Color.clear;
					raw.WriteByte(ToByte(c.r));
					raw.WriteByte(ToByte(c.g));
					raw.WriteByte(ToByte(c.b));
					raw.WriteByte(ToByte(c.a));
				}
			}
			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
				raw.WriteTo(z);
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte ToByte(float channel)
		{
			return (byte)Mathf.RoundToInt(Mathf.Clamp01(channel) * 255f);
		}

		static void WriteInt(byte[] buffer, int at, int value)
		{
			buffer[at] = (byte)(value >> 24);
			buffer[at + 1] = (byte)(value >> 16);
			buffer[at + 2] = (byte)(value >> 8);
			buffer[at + 3] = (byte)value;
		}

		static void WriteChunk(Stream output, string type, byte[] data)
		{
			byte[] head = new byte[8];
			WriteInt(head, 0, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			output.Write(head, 0, 8);
			output.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			crc = Crc(crc, head, 4, 4);
			crc = Crc(crc, data, 0, data.Length);
			byte[] tail = new byte[4];
			WriteInt(tail, 0, (int)(crc ^ 0xFFFFFFFF));
			output.Write(tail, 0, 4);
		}

		static uint Crc(uint crc, byte[] data, int start, int count)
		{
			for (int i = start; i < start + count; i++)
			{
				crc ^= data[i];
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return crc;
		}
	}
}
