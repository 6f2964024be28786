// AVI writer: frames written through AviWriter, the file read back chunk by chunk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NUnit.Framework;
using Zenrario.AVStreams;
using Zenrario.Common;

namespace Tests
{
	/// <summary>
	/// Each test writes to its own temporary .avi path, and TearDown deletes that path. d holds the
	/// bytes of the file that Write last produced, and U and S read from those bytes.
	/// </summary>
	[TestFixture]
	public class AviWriterTests
	{
		string path;
		byte[] d;

		[SetUp]
		public void SetUp()
		{
			path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".avi");
		}

		[TearDown]
		public void TearDown()
		{
			File.Delete(path);
		}

		/// <summary>
		/// Reads a 32-bit field at pos in the machine's byte order. This matches the little-endian
		/// sizes and header fields of RIFF on the usual little-endian hosts.
		/// </summary>
		uint U(int pos) { return BitConverter.ToUInt32(d, pos); }
		string S(int pos) { return Encoding.ASCII.GetString(d, pos, 4); }

		// Payload offsets by chunk id; a RIFF or LIST is listed under its type at the offset after it.
		void Walk(int pos, int end, Dictionary<string, List<int>> chunks)
		{
			while (pos < end)
			{
				string id = S(pos);
				int size = (int)U(pos + 4);
				// A child whose size runs past its parent's end fails the test instead of being
				// read as garbage.
				Assert.LessOrEqual(pos + 8 + size, end, id + " overruns its parent");
				bool list = id == "RIFF" || id == "LIST";
				// A list is recorded under its four-character type. For example, "LIST <size>
				// movi" is recorded under "movi", at the offset of its first child, and then
				// walked recursively.
				string key = list ? S(pos + 8) : id;
				if (!chunks.ContainsKey(key))
					chunks[key] = new List<int>();
				chunks[key].Add(pos + (list ? 12 : 8));
				if (list)
					Walk(pos + 12, pos + 8 + size, chunks);
				// Chunk data is padded to an even length, so a size of 5 advances pos by 8 + 6 =
				// 14 bytes.
				pos += 8 + (size + 1 & ~1);
			}
		}

		Dictionary<string, List<int>> Write(bool rgb, decimal fps, int w, int h, params byte[][] frames)
		{
			AviWriter avi = AviWriter.Create(path, fps, w, h, rgb);
			foreach (byte[] f in frames)
				avi.AddFrame(f);
			avi.Close();
			d = File.ReadAllBytes(path);
			Dictionary<string, List<int>> chunks = new Dictionary<string, List<int>>();
			Walk(0, d.Length, chunks);
			Assert.AreEqual("AVI ", S(8));
			// The RIFF size covers everything after its own 8-byte id and size.
			Assert.AreEqual(d.Length - 8, U(4));
			return chunks;
		}

		// Three 4x2 frames: headers, one keyframe chunk a frame holding the frame, and idx1 pointing at it.
		void CheckFormat(bool rgb, decimal fps, uint scale, uint rate, string handler, uint compression, int bits)
		{
			// Bytes per 4x2 frame: 4 * 2 * 24 / 8 = 24 for RGB, and 4 * 2 * 12 / 8 = 12 for the
			// 12-bit format.
			int size = 4 * 2 * bits / 8;
			byte[][] frames = new byte[3][];
			for (int n = 0; n < 3; n++)
			{
				frames[n] = new byte[size];
				for (int i = 0; i < size; i++)
					frames[n][i] = (byte)(n * 50 + i);
			}
			Dictionary<string, List<int>> c = Write(rgb, fps, 4, 2, frames);
			// movi points at the "movi" type word, which idx1 offsets are counted from. An offset
			// o puts the chunk header at movi + o and its payload 8 bytes later, as computed
			// below.
			int avih = c["avih"][0], strh = c["strh"][0], strf = c["strf"][0], idx1 = c["idx1"][0], movi = c["movi"][0] - 4;
			// AVI main header fields: total frames (16), streams (24), width (32) and height (36).
			Assert.AreEqual(new uint[] { 3, 1, 4, 2 }, new uint[] { U(avih + 16), U(avih + 24), U(avih + 32), U(avih + 36) });
			Assert.AreEqual("vids" + handler, S(strh) + S(strh + 4));
			// The frame rate is stored as rate/scale over a frame count. 25 fps gives 25/1, and
			// 29.97 gives 30000/1001.
			Assert.AreEqual(new uint[] { scale, rate, 3 }, new uint[] { U(strh + 20), U(strh + 24), U(strh + 32) });
			// Bitmap header fields: width, height, compression and image size, with the 16-bit bit
			// count read separately at offset 14.
			Assert.AreEqual(new uint[] { 4, 2, compression, (uint)size }, new uint[] { U(strf + 4), U(strf + 8), U(strf + 16), U(strf + 20) });
			Assert.AreEqual(bits, BitConverter.ToUInt16(d, strf + 14));
			Assert.AreEqual(3, c["00db"].Count);
			Assert.AreEqual(3 * 16, U(idx1 - 4));
			for (int n = 0; n < 3; n++)
			{
				int e = idx1 + 16 * n, at = movi + (int)U(e + 8) + 8;
				// Each 16-byte index entry holds the chunk id, the keyframe flag 0x10, the offset
				// and the size. The payload position it yields must equal the one found by walking
				// the file.
				Assert.AreEqual(new object[] { "00db", 0x10u, (uint)size, at }, new object[] { S(e), U(e + 4), U(e + 12), c["00db"][n] });
				Assert.AreEqual(frames[n], new ArraySegment<byte>(d, at, size));
			}
		}

		[Test]
		public void WritesRGB24()
		{
			CheckFormat(true, 25, 1, 25, "DIB ", 0, 24);
		}

		[Test]
		public void WritesYV12()
		{
			CheckFormat(false, 29.97m, 1001, 30000, "YV12", 0x32315659, 12);
		}

		[Test]
		public void StoresRGB24RowsBottomUp()
		{
			// The frame is 2 pixels wide and 3 rows high at 3 bytes per pixel, so each row is 6
			// bytes. Byte values equal their index.
			byte[] frame = new byte[2 * 3 * 3];
			for (int i = 0; i < frame.Length; i++)
				frame[i] = (byte)i;
			int at = Write(true, 25, 2, 3, frame)["00db"][0];
			for (int row = 0; row < 3; row++)
				for (int i = 0; i < 6; i++)
					Assert.AreEqual((2 - row) * 6 + i, d[at + row * 6 + i], "row {0}", row);
		}

		[Test]
		public void ThrowsWhenTheFileCannotBeCreated()
		{
			// path names a file that does not exist, so a file inside it cannot be created.
			Assert.Throws<ZenrarioException>(delegate { AviWriter.Create(Path.Combine(path, "x.avi"), 25, 4, 2, true); });
		}
	}
}
