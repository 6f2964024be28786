/*
 * Builds small MPEG video streams in memory, start code by start code, saves them to a temporary
 * directory and checks what Mpeg12Video indexes from them. Seq, Gop, Pic and End append to the
 * shared stream ms in the order called, Save writes its bytes to a file and Open builds the index.
 * SetUp gives each test a fresh directory and stream, and TearDown deletes the directory with any
 * index files written beside the videos. A test that builds a second stream replaces ms first.
 */
using System;
using System.IO;
using NUnit.Framework;
using Zenrario.AVStreams;

namespace Tests
{
	[TestFixture]
	public class VideoTests
	{
		string dir;
		MemoryStream ms;
		/// <summary>
		/// Positions of the latest sequence header and of the end code, used by the bitrate test.
		/// </summary>
		long seqAdr, endAdr;

		[SetUp]
		public void SetUp()
		{
			dir = Path.Combine(Path.GetTempPath(), "video" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			ms = new MemoryStream();
			// The flag is static, so it is cleared before each test so that no earlier value stops
			// indexing.
			BasicPacketStream.AbortRequested = false;
		}

		[TearDown]
		public void TearDown()
		{
			Directory.Delete(dir, true);
		}

		void Code(byte code, params byte[] data)
		{
			ms.Write(new byte[] { 0, 0, 1, code }, 0, 4);
			ms.Write(data, 0, data.Length);
		}

		/// <summary>
		/// 352x288, 4:3, 25 fps, 2 Mbit/s, MP@ML with a display extension (PAL, matrix 5).
		/// </summary>
		void Seq()
		{
			seqAdr = ms.Position;
			Code(0xb3, 0x16, 0x01, 0x20, 0x23, 0x04, 0xe2, 0x23, 0x80);
			Code(0xb5, 0x14, 0x8a, 0x00, 0x01, 0x00, 0x00);
			Code(0xb5, 0x23, 0x05, 0x05, 0x05, 0x00, 0x00, 0x00, 0x00);
		}

		void Gop()
		{
			Code(0xb8, 0x00, 0x08, 0x00, 0x40);
		}

		void Pic(int tr, FrameType type, int structure)
		{
			// The 10-bit temporal reference is split into 8 high bits in the first byte and 2 low
			// bits at the top of the second, above the 3-bit type; tr 5 gives 0x01, then 0x40 with
			// the type bits.
			Code(0x00, (byte)(tr >> 2), (byte)(((tr & 3) << 6) | ((int)type << 3)), 0, 0);
			// The structure goes into the low bits of the third extension byte: 3 is a frame, and
			// 1 and 2 are single fields.
			Code(0xb5, 0x8f, 0xff, (byte)structure, 0x80, 0x80);
			// A slice of 100 + tr zero bytes gives each picture a different size.
			Code(0x01, new byte[100 + tr]);
		}

		void End()
		{
			endAdr = ms.Position;
			Code(0xb7);
		}

		string Save()
		{
			// Naming by length keeps two streams of different sizes in one test from sharing a
			// file.
			string file = Path.Combine(dir, ms.Length + ".m2v");
			File.WriteAllBytes(file, ms.ToArray());
			return file;
		}

		Mpeg12Video Open(string file)
		{
			Mpeg12Video v = new Mpeg12Video();
			v.CreateIndex(file, new TestProgress());
			return v;
		}

		string Types(Mpeg12Video v)
		{
			string s = "";
			for (int i = 0; i < v.PicturesCount; i++)
				s += v.GetPicture(i).PictureType;
			return s;
		}

		/// <summary>
		/// GOP 1 in coded order I2 B0 B1 P5 B3 B4, GOP 2 I1 B0 P2.
		/// </summary>
		string TwoGops(bool secondSequence)
		{
			Seq();
			Gop();
			Pic(2, FrameType.I, 3); Pic(0, FrameType.B, 3); Pic(1, FrameType.B, 3);
			Pic(5, FrameType.P, 3); Pic(3, FrameType.B, 3); Pic(4, FrameType.B, 3);
			// Without a second Seq the second GOP has no sequence header of its own.
			if (secondSequence)
				Seq();
			Gop();
			Pic(1, FrameType.I, 3); Pic(0, FrameType.B, 3); Pic(2, FrameType.P, 3);
			End();
			return Save();
		}

		[Test]
		public void IndexesPicturesInDisplayOrder()
		{
			Mpeg12Video v = Open(TwoGops(true));
			Assert.AreEqual(9, v.PicturesCount);
			// Pictures come out in temporal reference order, so I2 B0 B1 P5 B3 B4 becomes BBIBBP
			// and I1 B0 P2 becomes BIP.
			Assert.AreEqual("BBIBBPBIP", Types(v));
			Assert.AreEqual(25m, v.FramesPerSecond);
			Sequence seq = v.Index.IndexList.Sequence0;
			Assert.AreEqual(352, seq.horizontal_size_value);
			Assert.AreEqual(288, seq.vertical_size_value);
			Assert.AreEqual(2, seq.aspect_ratio_information);
			Assert.AreEqual(2000m, seq.BitrateKbps);
			Assert.IsTrue(seq.sequence_extension_exist);
			Assert.AreEqual(1, seq.VideoFormat);
			Assert.AreEqual(5, seq.matrix_coefficients);
			Assert.IsTrue(v.Index.IndexList.GOPStructureOk);
			Assert.IsTrue(v.Index.IndexList.EachGopHasSequenceHeader);
			Assert.AreEqual(2, v.CalculateNextFramePos(0, FrameType.I));
			Assert.AreEqual(7, v.CalculateNextFramePos(2, FrameType.I));
			Assert.AreEqual(5, v.CalculateNextFramePos(2, FrameType.P));
			Assert.AreEqual(2, v.CalculatePrevFramePos(6, FrameType.I));
			Assert.IsFalse(v.IndexFromCache);
		}

		[Test]
		public void RecalculatesTheBitrateOfEachSequence()
		{
			Mpeg12Video v = Open(TwoGops(true));
			v.RecalcBitrate();
			// Bytes * 8 * 25 fps / pictures / 400 bit/s: 6 pictures in the first sequence, 3 in the second.
			Mpeg2ObjectList list = v.Index.IndexList;
			Sequence second = (Sequence)list.GetNextMpeg2Object(typeof(Sequence), list.Sequence0, true);
			// The first sequence starts at offset 0, so its byte count is the second one's
			// address; 8 / 400 reduces to 1 / 50.
			Assert.AreEqual(second.adress * 25 / (6 * 50), list.Sequence0.bit_rate_value);
			// seqAdr holds the second Seq's offset here, because Seq overwrites it.
			Assert.AreEqual((endAdr - seqAdr) * 25 / (3 * 50), second.bit_rate_value);
		}

		[Test]
		public void FindsGopFaults()
		{
			Mpeg12Video v = Open(TwoGops(false));
			Assert.IsTrue(v.Index.IndexList.GOPStructureOk);
			Assert.IsFalse(v.Index.IndexList.EachGopHasSequenceHeader);

			ms = new MemoryStream();
			// Temporal references 0 then 2 leave a gap at 1, which breaks the GOP structure.
			Seq(); Gop(); Pic(0, FrameType.I, 3); Pic(2, FrameType.P, 3); End();
			Assert.IsFalse(Open(Save()).Index.IndexList.GOPStructureOk);
		}

		[Test]
		public void MergesFieldPicturesIntoOneFrame()
		{
			Seq(); Gop();
			// Each pair of fields sharing a temporal reference, top (1) then bottom (2), is
			// expected to merge into one frame.
			Pic(0, FrameType.I, 1); Pic(0, FrameType.P, 2); Pic(1, FrameType.P, 1); Pic(1, FrameType.P, 2);
			End();
			Mpeg12Video v = Open(Save());
			Assert.AreEqual(2, v.PicturesCount);
			Assert.AreEqual(2, v.GetPicture(0).second_field.picture_structure);
			Assert.IsTrue(v.Index.IndexList.GOPStructureOk);
		}

		[Test]
		public void KeepsItsIndexInAnInfoFile()
		{
			string file = TwoGops(true);
			Open(file);
			Assert.IsTrue(File.Exists(file + ".info"));
			Mpeg12Video v = Open(file);
			Assert.IsTrue(v.IndexFromCache);
			Assert.AreEqual("BBIBBPBIP", Types(v));
			Assert.AreEqual(352, v.Index.IndexList.Sequence0.horizontal_size_value);

			// An index older than its video is not used.
			File.SetLastWriteTime(file, File.GetLastWriteTime(file + ".info").AddMinutes(1));
			Assert.IsFalse(Open(file).IndexFromCache);
		}

		[Test]
		public void ReadsAnIddIndex()
		{
			string file = TwoGops(false);
			byte[] data = ms.ToArray();
			MemoryStream idd = new MemoryStream();
			BinaryWriter w = new BinaryWriter(idd);
			w.Write(new byte[] { 0x69, 0x64, 0x64, 0x02 });
			// Writes every picture start code and every code from 0xb3 up as the code byte and its
			// 8-byte offset; a picture entry adds its temporal reference and type, read back from
			// the header bytes Pic wrote.
			for (int i = 0; i + 3 < data.Length; i++)
			{
				if (data[i] != 0 || data[i + 1] != 0 || data[i + 2] != 1 || (data[i + 3] != 0 && data[i + 3] < 0xb3))
					continue;
				w.Write(data[i + 3]);
				w.Write((long)i);
				if (data[i + 3] == 0)
				{
					w.Write((short)((data[i + 4] << 2) + (data[i + 5] >> 6)));
					w.Write((byte)((data[i + 5] >> 3) & 7));
				}
			}
			// The idd index replaces the video's extension rather than being appended to it as the
			// .info file is.
			File.WriteAllBytes(Path.ChangeExtension(file, ".idd"), idd.ToArray());
			Mpeg12Video v = Open(file);
			Assert.IsTrue(v.IndexFromCache);
			Assert.AreEqual("BBIBBPBIP", Types(v));
			Assert.AreEqual(288, v.Index.IndexList.Sequence0.vertical_size_value);
		}
	}
}
