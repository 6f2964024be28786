/*
 * Treats a WAVE file as a sequence of sample frames without storing an index. CreateIndex reads
 * the first 64 KiB, locates the format and data subchunks with FindChunk and keeps their fields;
 * GetSample, GetLessOrSame and SamplesCount then compute each frame's position and time from
 * BlockAlign, SampleRate and the data start. CreateWriter writes a 44-byte header with zero sizes
 * that PCMStreamWriter.Close fills in later.
 */
using System;
using System.IO;

namespace Zenrario.AVStreams
{
	/// <summary>
	/// Summary description for PCMAudio.
	/// </summary>
	public class PCMAudio : BasicAudioStream
	{
		#region Constants
		internal const uint ChunkID = 0x46464952; // intel byte order

		internal const uint Format = 0x45564157;

		internal const uint Subchunk1ID = 0x20746d66;

		internal const uint Subchunk1Size = 16;

		internal const ushort AudioFormat = 1;

		internal const uint Subchunk2ID = 0x61746164;
		#endregion

		#region Variablen

		internal ushort NumChannels;
		internal uint SampleRate;
		internal uint ByteRate;
		internal ushort BlockAlign;
		internal ushort BitsPerSample;
		internal uint Subchunk2Size;

		private int dataStartPosition;
		private int startDelay = 0;

		//    The default byte ordering assumed for WAVE data files is little-
		//    endian.  Files written using the big-endian byte ordering scheme
		//    have the identifier RIFX instead of RIFF.

		#endregion


		public PCMAudio()
		{

		}

		#region Overrides

		/// <summary>
		/// Returns the offset just past the matching chunk id, where its size field starts, or -1
		/// when the header ids differ, the walk passes buf_size, or any read fails.
		/// </summary>
		static internal int FindChunk(uint chunkName, byte[] buffer, int buf_size)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
			{
				try
				{
					BinaryReader br = new BinaryReader(ms);

					if (br.ReadUInt32()!= ChunkID)
						return -1;

					// Skips the 4-byte overall size.
					br.BaseStream.Seek(4, SeekOrigin.Current);
					if (br.ReadUInt32()!= Format)
						return -1;

					uint subchunkID;
					long subchunkSize;

					do
					{
						subchunkID = br.ReadUInt32();
						if (subchunkID != chunkName)
						{
							subchunkSize = br.ReadUInt32();
							br.BaseStream.Seek(subchunkSize, SeekOrigin.Current);
						}
					}
					while (subchunkID!=chunkName && br.BaseStream.Position < buf_size);

					if (br.BaseStream.Position >= buf_size)
					{
						return -1;
					}
					else
					{
						return (int)br.BaseStream.Position;
					}
				}
				catch (System.Exception )
				{
					return -1;
				}
			}
		}


		public override void CreateIndex(string FileName, IProcessInformation pi)
		{
			if (this.usedFile != "")
				return;

			this.usedFile = FileName;
			// No index list is built; GetSample computes frames from the header fields.
			this.IndexList = null;

			pi.PercentageComplete = 0;
			pi.ProgressDescription = "~SCANNING_AUDIO";

			byte[] info = new byte[65536];
			int infoLength = 0;

			using (FileStream fs = File.OpenRead(FileName))
			{
				infoLength = fs.Read(info, 0, 65536);
			}

			using (MemoryStream ms = new MemoryStream(info))
			{
				BinaryReader br = new BinaryReader(ms);

				int pos = FindChunk(Subchunk1ID, info, infoLength);

				br.BaseStream.Seek(pos, SeekOrigin.Begin);
				

				// Skips the chunk size and the 2-byte audio format code.
				br.ReadUInt32();
				br.ReadUInt16(); 

				this.NumChannels	= br.ReadUInt16();		// int
				this.SampleRate		= br.ReadUInt32();		// int

				this.ByteRate		= br.ReadUInt32();
				this.BlockAlign		= br.ReadUInt16();
				this.BitsPerSample	= br.ReadUInt16();

				pos = FindChunk(Subchunk2ID, info, infoLength);

				br.BaseStream.Seek(pos, SeekOrigin.Begin);

				this.Subchunk2Size	= br.ReadUInt32();		// int

				// Sample data begins right after the data chunk's size field.
				this.dataStartPosition= (int)br.BaseStream.Position;
			}

			base.CreateIndex(FileName, pi);
		}

		public override void Cut(AVStreamWriter fs, int start, int end)
		{
			fs.PI.PercentageComplete = 0;

			try
			{
				this.OpenSource(this.usedFile, false);

				// The range is inclusive: with data start 44 and BlockAlign 4, samples 0 to 9 copy
				// bytes 44 through 83.
				this.CopySegment(fs, this.GetSample(start).Position, this.GetSample(end).Position + this.GetSample(end).FrameLength - 1);
			}
			finally 
			{
				this.CloseSource();
			}

		}

		public override string StreamExtension
		{
			get
			{
				return ".wav";
			}
		}

		#endregion
		#region Properties
		public override AudioType GetSample(int index)
		{
			// Out-of-range indexes are clamped to the first or last frame.
			if (index < 0)
				index = 0;
			if (index >= this.SamplesCount)
				index = this.SamplesCount - 1;

			// Example: 48000 Hz, BlockAlign 4, index 48000 gives position dataStart + 192000 and
			// time StartDelay + 1000 ms. The long cast keeps the product out of int arithmetic.
			return new PCMAudioType(this.dataStartPosition + ((long)this.BlockAlign) * index, this.BlockAlign, this.StartDelay + 1000m * index / this.SampleRate, this.NumChannels, this.ByteRate, this.SampleRate);
		}
		public override int GetLessOrSame(decimal Time)
		{
			// Inverse of GetSample's time, truncated: 48000 Hz, StartDelay 0, Time 10.01 ms gives
			// 480.
			int x = (int)((Time - this.StartDelay) * this.SampleRate / 1000);

			if (x < this.SamplesCount)
				return x;
			return this.SamplesCount - 1;
		}
		public override int SamplesCount
		{
			get
			{
				return (int)(this.Subchunk2Size / this.BlockAlign);
			}
		}

		public override long CalculateLength(CutInfo ci)
		{
			// 44 is the size of the header CreateWriter writes.
			return 44 + base.CalculateLength(ci);
		}
		#endregion

		#region Functions
		protected override void ParseForInterestingStreamPoints()
		{
		}

		public override decimal Length
		{
			get
			{
				return this.GetSample(this.SamplesCount -1).absFrameEndTime - this.GetSample(0).absFrameTime;
			}
		}

		public override int StartDelay
		{
			get
			{
				return this.startDelay;
			}
			set
			{
				this.startDelay = value;
				// Changing the delay re-runs the hook, which this class leaves empty.
				this.ParseForInterestingStreamPoints();
			}
		}

		#endregion

		public override AVStreamWriter CreateWriter(string filename)
		{
			PCMStreamWriter w = new PCMStreamWriter(filename);

			// RIFF chunk
			MemoryStream ms = new MemoryStream();
			using (BinaryWriter bw = new BinaryWriter(ms))
			{
				bw.Write(PCMAudio.ChunkID);
				// Size fields start as zero; PCMStreamWriter.Close writes them at offsets 4 and
				// 40.
				bw.Write((uint)0);
				bw.Write(PCMAudio.Format);

				// fmt chunk
				bw.Write(PCMAudio.Subchunk1ID);
				bw.Write(PCMAudio.Subchunk1Size);
				bw.Write(PCMAudio.AudioFormat);

				bw.Write(this.NumChannels);
				bw.Write(this.SampleRate);
				bw.Write(this.ByteRate);

				bw.Write(this.BlockAlign);

				bw.Write(this.BitsPerSample);
			
				// data chunk

				bw.Write(PCMAudio.Subchunk2ID);
				bw.Write((uint)0);
			
				ms.WriteTo(w.BaseStream);
			}

			return w;
		}


		public override bool CanWritePaddingPaket(int referencePaketNr, PaddingDirection direction)
		{
			return true;
		}

		public override void WritePaddingPakets(AVStreamWriter fs, int referencePaketNr, int paketCount, PaddingDirection direction)
		{
			// Block size comes from sample 0, so reference and direction don't alter the output:
			// paketCount blocks of zero bytes.
			PCMAudioType referencePaket = (PCMAudioType)this.GetSample(0);
			byte[] pad = new byte[referencePaket.FrameLength];
			for (int i = 0; i<paketCount; i++)
				fs.Write(pad, 0, pad.Length);

		}

	}
}
