// Stand-in for the app's content server: the media under /CONTENTS/. Any path there, so every image,
// sound and movie the data names, is served as a blank file made here by its extension: a
// transparent 1x1 PNG (also for .jpg and .gif), one second of silent MP3, or an MP4 with no tracks.
using System.Collections.Generic;
using System.IO;
using System.Text;

public static class Media
{
	private static string ext(string name)
	{
		int dot = name.LastIndexOf('.');
		return dot < 0 ? "" : name.Substring(dot + 1).ToLower();
	}

	public static string contentType(string name)
	{
		switch (ext(name))
		{
			case "mp3": return "audio/mpeg";
			case "mp4": return "video/mp4";
			default: return "image/png";
		}
	}

	public static byte[] blank(string name)
	{
		switch (ext(name))
		{
			case "png":
			case "jpg":
			case "jpeg":
			case "gif":
				return png();
			case "mp3":
				return mp3();
			case "mp4":
				return mp4();
		}
		return null;
	}

	private static byte[] png()
	{
		MemoryStream s = new MemoryStream();
		s.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
		// 1x1, 8 bits per channel, RGBA.
		chunk(s, "IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 6, 0, 0, 0 });
		// One row: filter byte 0 and a transparent pixel, in a zlib stream of one stored block.
		byte[] row = { 0, 0, 0, 0, 0 };
		List<byte> z = new List<byte> { 0x78, 0x01, 0x01, (byte)row.Length, 0, (byte)~row.Length, 0xFF };
		z.AddRange(row);
		z.AddRange(bigEndian(adler32(row)));
		chunk(s, "IDAT", z.ToArray());
		chunk(s, "IEND", new byte[0]);
		return s.ToArray();
	}

	private static void chunk(Stream s, string type, byte[] data)
	{
		byte[] typeAndData = new byte[4 + data.Length];
		Encoding.ASCII.GetBytes(type).CopyTo(typeAndData, 0);
		data.CopyTo(typeAndData, 4);
		s.Write(bigEndian((uint)data.Length), 0, 4);
		s.Write(typeAndData, 0, typeAndData.Length);
		s.Write(bigEndian(crc32(typeAndData)), 0, 4);
	}

	private static byte[] bigEndian(uint v)
	{
		return new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
	}

	private static uint crc32(byte[] data)
	{
		uint crc = 0xFFFFFFFF;
		foreach (byte b in data)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++)
				crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
		}
		return ~crc;
	}

	private static uint adler32(byte[] data)
	{
		uint a = 1, b = 0;
		foreach (byte x in data)
		{
			a = (a + x) % 65521;
			b = (b + a) % 65521;
		}
		return (b << 16) | a;
	}

	// 38 MPEG-1 Layer III frames (128 kbit/s, 44.1 kHz, mono) of 417 bytes, all data zero, which
	// decode as silence: about one second.
	private static byte[] mp3()
	{
		const int frame = 417;
		byte[] data = new byte[38 * frame];
		for (int i = 0; i < 38; i++)
		{
			data[i * frame] = 0xFF;
			data[i * frame + 1] = 0xFB;
			data[i * frame + 2] = 0x90;
			data[i * frame + 3] = 0xC4;
		}
		return data;
	}

	// An ISO media file with only its file-type box.
	private static byte[] mp4()
	{
		MemoryStream s = new MemoryStream();
		s.Write(bigEndian(20), 0, 4);
		s.Write(Encoding.ASCII.GetBytes("ftypisom"), 0, 8);
		s.Write(bigEndian(0x200), 0, 4);
		s.Write(Encoding.ASCII.GetBytes("isom"), 0, 4);
		return s.ToArray();
	}
}
