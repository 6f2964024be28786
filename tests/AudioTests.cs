/*
 * NUnit tests that write small synthetic audio files into a fresh temporary folder, then run
 * AudioType detection, BasicAudioStream indexing, time lookups and cutting over them. Frame
 * builders produce AC-3, MPEG Layer II, DTS (16-bit and 14-bit packed) and PCM WAV data whose
 * sizes and durations the assertions check. Index detects a file's type, creates the matching
 * stream and indexes it. CutTo writes left padding, the cut range and right padding, in that
 * order. TestProgress stops scans through the static BasicPacketStream.AbortRequested flag, so
 * SetUp clears it before every test.
 */
using System;
using System.IO;
using NUnit.Framework;
using Zenrario.AVStreams;

namespace Tests
{
	/// <summary>
	/// Progress sink; sets AbortRequested once progress passes abortAbove.
	/// </summary>
	public class TestProgress : IProcessInformation
	{
		/// <summary>
		/// Progress above this value sets the abort flag; only the abort test lowers the default of
		/// 1000.
		/// </summary>
		public decimal abortAbove = 1000;
		public string lastDescription;
		bool total;

		public decimal PercentageComplete
		{
			// The flag is static and shared by all streams, so it stays set after a scan until
			// SetUp clears it.
			set { if (value > abortAbove) BasicPacketStream.AbortRequested = true; }
		}

		public string ProgressDescription
		{
			set { lastDescription = value; }
		}

		public bool AddTotalProgress
		{
			get { return total; }
			set { total = value; }
		}
	}

	[TestFixture]
	public class AudioTests
	{
		string dir;

		[SetUp]
		public void SetUp()
		{
			// A Guid-named folder keeps each test's files apart; TearDown removes it with
			// everything in it.
			dir = Path.Combine(Path.GetTempPath(), "audio" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// An earlier test may have left the static abort flag set.
			BasicPacketStream.AbortRequested = false;
		}

		[TearDown]
		public void TearDown()
		{
			Directory.Delete(dir, true);
		}

		string Write(string name, byte[] data)
		{
			string file = Path.Combine(dir, name);
			File.WriteAllBytes(file, data);
			return file;
		}

		static byte[] Concat(params byte[][] parts)
		{
			MemoryStream ms = new MemoryStream();
			foreach (byte[] p in parts)
				ms.Write(p, 0, p.Length);
			return ms.ToArray();
		}

		static byte[] Repeat(byte[] frame, int count)
		{
			byte[][] parts = new byte[count][];
			for (int i = 0; i < count; i++)
				parts[i] = frame;
			return Concat(parts);
		}

		/// <summary>
		/// AC-3 frame, 2/0 without LFE, zero payload; code 20 is 192 kbit/s, fscod 0 48 kHz.
		/// </summary>
		internal static byte[] Ac3Frame(int frmsizecod)
		{
			// The size table entry is doubled to give bytes; for code 20 the tests expect 768.
			byte[] f = new byte[2 * AC3AudioType.AC3FrameSize[frmsizecod][0]];
			// Byte 4 holds the size code with the sample-rate bits left zero, which the summary
			// reads as 48 kHz; the rest of the frame stays zero.
			f[0] = 0x0b; f[1] = 0x77; f[4] = (byte)frmsizecod; f[5] = 8 << 3; f[6] = 2 << 5;
			return f;
		}

		/// <summary>
		/// MPEG-1 Layer II stereo frame at 48 kHz, without CRC; index 10 is 192 kbit/s.
		/// </summary>
		static byte[] Mp2Frame(int bitrateIndex, int bytes)
		{
			byte[] f = new byte[bytes];
			// Byte 2 puts the bitrate index in its high nibble and sample-rate index 1 (48 kHz).
			// The caller passes the length: 144 * 192000 / 48000 = 576 bytes at 192 kbit/s, and
			// 1152 at 384 kbit/s.
			f[0] = 0xff; f[1] = 0xfd; f[2] = (byte)((bitrateIndex << 4) | (1 << 2));
			return f;
		}

		static byte[] Wav(int samples)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			// A 44-byte header for 16-bit stereo at 48 kHz; the first size field is 36 plus the
			// data bytes, the last is the data length, at 4 bytes per sample.
			w.Write(0x46464952); w.Write(36 + samples * 4); w.Write(0x45564157);
			w.Write(0x20746d66); w.Write(16); w.Write((short)1); w.Write((short)2);
			w.Write(48000); w.Write(192000); w.Write((short)4); w.Write((short)16);
			w.Write(0x61746164); w.Write(samples * 4);
			// Data byte i holds i + 1 (wrapping at 256), so the cut test can tell which sample
			// landed where.
			for (int i = 0; i < samples * 4; i++)
				w.Write((byte)(i + 1));
			return ms.ToArray();
		}

		/// <summary>
		/// DTS frame of 1008 bytes: 16 blocks of 32 samples, 2/0, 48 kHz, 1411.2 kbit/s.
		/// </summary>
		static byte[] DtsFrame()
		{
			byte[] f = new byte[1008];
			ulong header = (1UL << 63) | (31UL << 58) | (15UL << 50) | (1007UL << 36) | (2UL << 30) | (13UL << 26) | (22UL << 21);
			f[0] = 0x7f; f[1] = 0xfe; f[2] = 0x80; f[3] = 0x01;
			// The 64-bit header follows the four sync bytes, most significant byte first, in bytes
			// 4 to 11.
			for (int i = 0; i < 8; i++)
				f[4 + i] = (byte)(header >> (56 - 8 * i));
			return f;
		}

		/// <summary>
		/// Packs bytes into little-endian 16-bit words holding 14 bits each, sign-extended.
		/// </summary>
		static byte[] Pack14(byte[] data)
		{
			MemoryStream ms = new MemoryStream();
			// value keeps every byte shifted in, but only its low bits + 14 bits are read, so bits
			// pushed out of the int are never read.
			int bits = 0, value = 0;
			foreach (byte b in data)
			{
				value = (value << 8) | b;
				bits += 8;
				if (bits >= 14)
				{
					// Example: bytes 0x7f 0xfe make value 0x7ffe with 16 bits; 2 bits are held
					// back and w = 0x1fff, written as 0xff 0x1f. A 1008-byte frame becomes 576
					// words, or 1152 bytes.
					bits -= 14;
					int w = (value >> bits) & 0x3fff;
					// Bit 13 is the sign of the 14-bit value, so it is copied into the top two
					// bits.
					if ((w & 0x2000) != 0)
						w |= 0xc000;
					ms.WriteByte((byte)w);
					ms.WriteByte((byte)(w >> 8));
				}
			}
			return ms.ToArray();
		}

		BasicAudioStream Index(string file)
		{
			int start;
			BasicAudioStream s = AudioType.Create(AudioType.GetAudioType(file, out start));
			s.CreateIndex(file, new TestProgress());
			return s;
		}

		[Test]
		public void DetectsEachFormatAndNothingElse()
		{
			int start;
			byte[] dts = Repeat(DtsFrame(), 2);
			// Two whole frames of each kind are written. The 8-byte file has an AC-3 sync and size
			// code but not its 768-byte frame, and it reports Unkown, as does a missing file.
			Assert.AreEqual(AudioMode.AC3, AudioType.GetAudioType(Write("a.ac3", Repeat(Ac3Frame(20), 2)), out start));
			Assert.AreEqual(AudioMode.Mpeg, AudioType.GetAudioType(Write("a.mp2", Concat(new byte[] { 1, 2, 3 }, Repeat(Mp2Frame(10, 576), 2))), out start));
			// The three junk bytes before the first MPEG frame become the start offset.
			Assert.AreEqual(3, start);
			Assert.AreEqual(AudioMode.PCM, AudioType.GetAudioType(Write("a.wav", Wav(10)), out start));
			Assert.AreEqual(AudioMode.DTS16, AudioType.GetAudioType(Write("a.dts", dts), out start));
			Assert.AreEqual(AudioMode.DTS14, AudioType.GetAudioType(Write("b.dts", Pack14(dts)), out start));
			Assert.AreEqual(AudioMode.Unkown, AudioType.GetAudioType(Write("a.bin", new byte[] { 0x0b, 0x77, 0, 0, 20, 0, 0, 0 }), out start));
			Assert.AreEqual(AudioMode.Unkown, AudioType.GetAudioType(Path.Combine(dir, "missing"), out start));
		}

		[Test]
		public void IndexesAc3FramesTimesAndLookups()
		{
			// The leading junk byte shifts every frame, so frame 1 starts at 1 + 768 = 769. An
			// AC-3 frame is 1536 samples at 48 kHz, or 32 ms, so four frames last 128 ms.
			BasicAudioStream s = Index(Write("a.ac3", Concat(new byte[] { 7 }, Repeat(Ac3Frame(20), 3), Ac3Frame(28))));
			Assert.AreEqual(4, s.SamplesCount);
			AudioType f = s.GetSample(1);
			Assert.AreEqual(769, f.Position);
			Assert.AreEqual(768, f.FrameLength);
			Assert.AreEqual(32m, f.absFrameTime);
			Assert.AreEqual(192000, f.Bitrate);
			Assert.AreEqual(48000, f.Samplerate);
			Assert.AreEqual("2/0", f.Mode);
			Assert.AreEqual(128m, s.Length);
			// GetLessOrSame returns the frame starting at or before the time: 63.9 lies in frame 1
			// (32 to 64), 500 gives the last frame, and a time before the start gives -1.
			Assert.AreEqual(1, s.GetLessOrSame(32m));
			Assert.AreEqual(1, s.GetLessOrSame(63.9m));
			Assert.AreEqual(3, s.GetLessOrSame(500m));
			Assert.AreEqual(-1, s.GetLessOrSame(-1m));
			// The last frame switches to 384 kbit/s, which is the one interesting point.
			Assert.AreEqual(1, s.InterestingPoints.Count);
			Assert.AreEqual(384000, ((StreamInfoPoint)s.InterestingPoints[0]).Parameter[4]);
			// StartDelay shifts every frame time: frame 1 moves from 32 to 132.
			s.StartDelay = 100;
			Assert.AreEqual(132m, s.GetSample(1).absFrameTime);
			Assert.AreEqual(1, s.GetLessOrSame(132m));
		}

		[Test]
		public void MpegFrameTimesAddUpAndSecondIndexIsIgnored()
		{
			string other = Write("b.mp2", Repeat(Mp2Frame(10, 576), 5));
			// A 1152-sample frame lasts 24 ms at 48 kHz at either bitrate, so the third frame
			// starts at 48 and the stream lasts 72 ms.
			BasicAudioStream s = Index(Write("a.mp2", Concat(Repeat(Mp2Frame(10, 576), 2), Mp2Frame(14, 1152))));
			Assert.AreEqual(3, s.SamplesCount);
			Assert.AreEqual("MPEG-1 Layer II", s.GetSample(0).Description);
			Assert.AreEqual(48m, s.GetSample(2).absFrameTime);
			Assert.AreEqual(72m, s.Length);
			// Indexing an already indexed stream again leaves its frames unchanged.
			s.CreateIndex(other, new TestProgress());
			Assert.AreEqual(3, s.SamplesCount);
		}

		/// <summary>
		/// MPEG-2 Layer II at 24 kHz, 64 kbit/s: 1152 samples in 384 bytes; a trailing header with
		/// the free bitrate has no length and is skipped.
		/// </summary>
		[Test, Timeout(10000)]
		public void MpegScanReadsMpeg2LayerTwoAndSkipsHeaderWithoutLength()
		{
			byte[] lsf = new byte[384];
			// MPEG-2 Layer II without CRC, at 64 kbit/s and 24 kHz: 144 * 64000 / 24000 = 384
			// bytes, and 1152 samples last 48 ms, or 144 ms for three frames.
			lsf[0] = 0xff; lsf[1] = 0xf5; lsf[2] = (8 << 4) | (1 << 2);
			// The 4-byte trailer has bitrate index 0, so its length can't be computed. The Timeout
			// fails the test if the scan runs past ten seconds.
			BasicAudioStream s = Index(Write("a.mp2", Concat(Repeat(lsf, 3), Mp2Frame(0, 4))));
			Assert.AreEqual(3, s.SamplesCount);
			Assert.AreEqual("MPEG-2 Layer II", s.GetSample(0).Description);
			Assert.AreEqual(144m, s.Length);
		}

		[Test]
		public void IndexesDtsSixteenAndFourteenBitAlike()
		{
			// A frame of 512 samples lasts 10.67 ms at 48 kHz; decimal division leaves three
			// frames just off 32 ms, hence the rounding.
			byte[] dts = Repeat(DtsFrame(), 3);
			BasicAudioStream s16 = Index(Write("a.dts", dts));
			BasicAudioStream s14 = Index(Write("b.dts", Pack14(dts)));
			foreach (BasicAudioStream s in new BasicAudioStream[] { s16, s14 })
			{
				Assert.AreEqual(3, s.SamplesCount);
				Assert.AreEqual(48000, s.GetSample(2).Samplerate);
				Assert.AreEqual(1411200, s.GetSample(2).Bitrate);
				Assert.AreEqual(32m, Math.Round(s.Length, 9));
			}
			// Packing stretches offsets by 16/14: frame 2 starts at byte 2016 in the 16-bit file
			// and at 2016 * 8 / 14 = 1152 words, or 2304 bytes, in the packed one.
			Assert.AreEqual(2016, s16.GetSample(2).Position);
			Assert.AreEqual(2304, s14.GetSample(2).Position);
			Assert.AreEqual(1152, s14.GetSample(2).FrameLength);
			// A stray byte before a sync word is passed over.
			BasicAudioStream junk = Index(Write("c.dts", Concat(DtsFrame(), new byte[] { 0x55 }, Repeat(DtsFrame(), 2))));
			Assert.AreEqual(3, junk.SamplesCount);
			Assert.AreEqual(1009, junk.GetSample(1).Position);
		}

		[Test]
		public void AbortEndsAScanEarly()
		{
			int start;
			string file = Write("a.ac3", Repeat(Ac3Frame(20), 10));
			BasicAudioStream s = AudioType.Create(AudioType.GetAudioType(file, out start));
			TestProgress pi = new TestProgress();
			// With a threshold of 0, the first progress report above 0 sets the abort flag; two
			// frames are indexed by then.
			pi.abortAbove = 0;
			s.CreateIndex(file, pi);
			Assert.AreEqual(2, s.SamplesCount);
		}

		AVStreamWriter CutTo(BasicAudioStream s, string file, AudioCutInfo ci)
		{
			// Padding and frames go through one writer in order, and Close finishes the file
			// before it is read back.
			AVStreamWriter w = s.CreateWriter(file);
			w.PI = new TestProgress();
			if (s.CanWritePaddingPaket(ci.StartFrame, PaddingDirection.Left))
				s.WritePaddingPakets(w, ci.StartFrame, ci.LeftPaddingFrames, PaddingDirection.Left);
			s.Cut(w, ci.StartFrame, ci.EndFrame);
			if (s.CanWritePaddingPaket(ci.EndFrame, PaddingDirection.Right))
				s.WritePaddingPakets(w, ci.EndFrame, ci.RightPaddingFrames, PaddingDirection.Right);
			w.Close();
			return w;
		}

		static AudioCutInfo Info(int start, int end, int left, int right)
		{
			AudioCutInfo ci = new AudioCutInfo();
			ci.StartFrame = start;
			ci.EndFrame = end;
			ci.LeftPaddingFrames = left;
			ci.RightPaddingFrames = right;
			return ci;
		}

		[Test]
		public void CutsAc3WithSilencePaddingOfTheCalculatedLength()
		{
			byte[] frames = Repeat(Ac3Frame(20), 6);
			// Marks byte 10 of frame 2 so its place in the output can be checked.
			frames[2 * 768 + 10] = 0x55;
			BasicAudioStream s = Index(Write("a.ac3", frames));
			AudioCutInfo ci = Info(2, 3, 2, 1);
			string outFile = Path.Combine(dir, "cut.ac3");
			CutTo(s, outFile, ci);
			byte[] result = File.ReadAllBytes(outFile);
			Assert.AreEqual(s.CalculateLength(ci), result.Length);
			// Frames 2 and 3 plus 2 left and 1 right padding frames give 5 * 768 bytes; the marked
			// byte lands after the two padding frames.
			Assert.AreEqual(5 * 768, result.Length);
			Assert.AreEqual(0x55, result[2 * 768 + 10]);
			BasicAudioStream cut = Index(outFile);
			Assert.AreEqual(5, cut.SamplesCount);
			Assert.AreEqual(192000, cut.GetSample(0).Bitrate);
			// Right padding is allowed even one past the last frame.
			Assert.IsTrue(s.CanWritePaddingPaket(s.SamplesCount, PaddingDirection.Right));
		}

		[Test]
		public void CutsWavWithZeroPaddingAndCorrectHeader()
		{
			BasicAudioStream s = Index(Write("a.wav", Wav(100)));
			AudioCutInfo ci = Info(10, 19, 3, 0);
			string outFile = Path.Combine(dir, "cut.wav");
			CutTo(s, outFile, ci);
			byte[] result = File.ReadAllBytes(outFile);
			Assert.AreEqual(s.CalculateLength(ci), result.Length);
			// Samples 10 to 19 plus 3 padding samples give 13 * 4 data bytes after the 44-byte
			// header.
			Assert.AreEqual(44 + 13 * 4, result.Length);
			Assert.AreEqual(result.Length - 8, BitConverter.ToInt32(result, 4));
			Assert.AreEqual(13 * 4, BitConverter.ToInt32(result, 40));
			// Padding fills data bytes 0 to 11 with zeros; byte 12 is the first byte of sample 10,
			// which Wav set to 4 * 10 + 1 = 41.
			Assert.AreEqual(0, result[44 + 11]);
			Assert.AreEqual((byte)(40 + 1), result[44 + 12]);
			Assert.AreEqual(13, Index(outFile).SamplesCount);
		}

		[Test]
		public void DtsCutGetsNoPadding()
		{
			BasicAudioStream s = Index(Write("a.dts", Repeat(DtsFrame(), 4)));
			AudioCutInfo ci = Info(1, 2, 2, 2);
			// DTS refuses padding, so the requested 2 + 2 padding frames are dropped and only
			// frames 1 and 2 are written.
			Assert.IsFalse(s.CanWritePaddingPaket(1, PaddingDirection.Left));
			string outFile = Path.Combine(dir, "cut.dts");
			CutTo(s, outFile, ci);
			Assert.AreEqual(2 * 1008, new FileInfo(outFile).Length);
			Assert.AreEqual(2 * 1008, s.CalculateLength(ci));
		}
	}
}
