/*
 * Indexes an MPEG audio file frame by frame and writes silence padding for it. CreateIndex skips
 * the offset AudioType.GetAudioType reports, then loops: SearchNextSyncByte leaves the stream on
 * the second header byte, ReadAudioHeader reads three bytes for ParseAudioHeader, and each frame
 * joins IndexList with a running start time before the stream jumps to the next frame. Both
 * padding methods use CreatePaddingParameter to pick a reference frame and build the lookup keys
 * for SilenceHandler.
 */
using System;
using System.IO;
using Zenrario.Common;

namespace Zenrario.AVStreams
{
	/// <summary>
	/// MPEG-Audio-Stream
	/// </summary>
	public class MpegAudio : BasicAudioStream
	{
		public MpegAudio()
		{

		}

		#region helper functions

		/// <summary>
		/// Sucht bis zum nächsten Synchronisationsbyte
		/// </summary>
		private void SearchNextSyncByte()
		{
			int pivot;
			int a;

			// Reads byte pairs until the top eleven bits are all set, then steps back one so the
			// stream sits on the second header byte, which ReadAudioHeader expects.
			a = this.WorkingStream.ReadByte();
			while (!this.InputBuffer.IsEOF(this.WorkingStream))
			{
				pivot = a;

				// Ein Byte hinterher
				a = this.WorkingStream.ReadByte();
				
				int header = (pivot << 8) + a;

				if ((header & 65504) == 65504) // 1111 1111 1110 0000  
				{			
					// Ursprüngliche Position herstellen
					this.WorkingStream.Seek(-1, SeekOrigin.Current);
					return;
				}
			}
		}

		public static void ParseAudioHeader(byte[] data, int offset, MpegAudioType Audioheader)
		{
			decimal frameLength = 0;

			// data[offset] is the second header byte; the first holds only sync bits and is not
			// passed in.
			Audioheader.Version = (byte)((data[offset] & 24) >> 3);
			Audioheader.Layer = (byte)((data[offset] & 6) >> 1);
			Audioheader.protection_bit = (data[offset] & 1) == 1;
			Audioheader.bitrate_index = (byte)((data[offset+1] & 240) >> 4);
			Audioheader.sampling_frequency = (byte)((data[offset+1] & 12) >> 2);
			Audioheader.padding_bit = (data[offset+1] & 2) == 2;
			Audioheader.private_bit = (data[offset+1] & 1) == 1;
			Audioheader.mode = (byte)((data[offset + 2] & 192) >> 6);
			Audioheader.mode_extension = (byte)((data[offset + 2] & 48) >> 4);
			Audioheader.copyright = (data[offset + 2] & 8) == 8;
			Audioheader.original_home = (data[offset + 2] & 4) == 4;
			Audioheader.emphasis = (byte)(data[offset + 2] & 3);

			// Version 3 is MPEG-1; Layer 3 is Layer I, 2 is Layer II, 1 is Layer III. Version 1
			// hits no case, so frameLength stays 0. Example: MPEG-1 Layer II, Bitrate 192000,
			// Samplerate 48000, no padding gives 144*192000/48000 = 576 bytes.
			switch (Audioheader.Version)
			{
				case 3: // MPEG 1 Audio
				{
					if (Audioheader.Layer == 3) // Layer I
					{
						frameLength = (12m * Audioheader.Bitrate / Audioheader.Samplerate + (Audioheader.padding_bit ? 1 : 0)) * 4;
					}
					else // Layer II und III
					{
						frameLength = 144m * Audioheader.Bitrate / Audioheader.Samplerate + (Audioheader.padding_bit ? 1 : 0);
					}
					break;
				}
				// Versions 0 and 2 carry half the samples per frame in Layer III only, so its factor
				// is halved.
				case 0:
				case 2:
				{
					if (Audioheader.Layer == 3) // Layer I
					{
						frameLength = (12m * Audioheader.Bitrate / Audioheader.Samplerate + (Audioheader.padding_bit ? 1 : 0)) * 4;
					}
					else // Layer II und III
					{
						frameLength = (Audioheader.Layer == 2 ? 144m : 72m) * Audioheader.Bitrate / Audioheader.Samplerate + (Audioheader.padding_bit ? 1 : 0);
					}
					break;
				}
			}
			// A zero length or bitrate means unknown version or rate; length and time are then
			// left untouched.
			if (frameLength > 0 && Audioheader.Bitrate > 0)
			{
				Audioheader.FrameLength = (int)frameLength;
				// FrameTime is FrameLength*8000/Bitrate, so the 576-byte example gives 24.
				Audioheader.FrameTime = (decimal)Audioheader.FrameLength * 1000 * 8 / Audioheader.Bitrate;
			}
		}

		private void ReadAudioHeader(MpegAudioType Audioheader)
		{
			byte [] data = new byte[3];

			this.WorkingStream.Read(data, 0, 3);
			// After three bytes past the second header byte, the position is four past the frame
			// start, so subtracting 4 gives the sync byte's offset.
			Audioheader.Position = this.WorkingStream.Position - 4;
			MpegAudio.ParseAudioHeader(data, 0, Audioheader);
		}


		#endregion

		#region overrides

		public override void CreateIndex(string FileName, IProcessInformation pi)
		{
			// Indexing runs once per instance; a set usedFile makes later calls return at once.
			if (this.usedFile != "")
			{
				return;
			}
			this.usedFile = FileName;

			this.IndexList = new AudioList();
			pi.PercentageComplete = 0;
			pi.ProgressDescription = "~SCANNING_AUDIO";

			MpegAudioType tempAudioheader;
			int offset;

			AudioType.GetAudioType(FileName, out offset);

			this.OpenSource(FileName, true);

			this.WorkingStream.Seek(offset, SeekOrigin.Current);

			try
			{
				while (!this.InputBuffer.IsEOF(this.WorkingStream))
				{
					pi.PercentageComplete = 100m * this.WorkingStream.Position / this.WorkingStream.Length;

					try
					{
						this.SearchNextSyncByte();

						tempAudioheader = new MpegAudioType();

						this.ReadAudioHeader(tempAudioheader);

						// A header without a length is no frame: the search goes on after its sync byte.
						if (tempAudioheader.FrameLength == 0)
						{
							// Going back three bytes puts the stream on the second header byte, so
							// the next search starts past this false sync byte.
							this.WorkingStream.Seek(-3, SeekOrigin.Current);
							continue;
						}

						if (this.IndexList.Count == 0)
						{
							tempAudioheader.absFrameTime = 0;
						}
						else
						{
							// Each frame starts where the previous one ended: two 24 ms frames put
							// the third at 48.
							tempAudioheader.absFrameTime = this.IndexList[this.IndexList.Count - 1].absFrameTime + this.IndexList[this.IndexList.Count - 1].FrameTime;
						}
						this.IndexList.Add(tempAudioheader);

						// Die letzen 4 Byte sind schon gelesen
						this.WorkingStream.Seek(tempAudioheader.FrameLength - 4, SeekOrigin.Current);
					}
					catch (EndOfStreamException)
					{
					}

					// Schauen ob Ende angefordert wurde
					if (!BasicPacketStream.ManageLoop())
					{
						// When ManageLoop returns false the scan stops without calling
						// base.CreateIndex.
						this.CloseSource();
						return;
					}
				}
			}
			finally
			{
				this.CloseSource();
			}

			base.CreateIndex(FileName, pi);
		}

		public override string StreamExtension
		{
			get
			{
				if (this.usedFile == "")
				{
					// Before indexing no file is known, so .mp2 is used.
					return ".mp2";
				}
				else
				{
					return System.IO.Path.GetExtension(this.usedFile).ToLower();
				}
			}
		}

		private void CreatePaddingParameter(int referencePaketNr, PaddingDirection direction, out MpegAudioType mat, out string type, out string mode)
		{
			// Referenz normalisieren
			if (referencePaketNr < 0 || referencePaketNr >= this.SamplesCount)
			{
				// Only Left and Right remap an out-of-range reference: Left to the first frame,
				// Right to the last.
				if (direction == PaddingDirection.Left)
				{
					referencePaketNr = 0;
				}
				if (direction == PaddingDirection.Right)
				{
					referencePaketNr = this.SamplesCount - 1;
				}
			}

			mat = (MpegAudioType)this.GetSample(referencePaketNr);

			// Parametrisierung
			type = string.Empty;
			// Only MPEG-1 Layer II (field 2) and Layer III (field 1) get a type; anything else
			// leaves it empty.
			if (mat.Version == 3 && mat.Layer == 2)
				type = "mp2";
			if (mat.Version == 3 && mat.Layer == 1)
				type = "mp3";
			// Example: mode 1 without protection gives 1_False.
			mode = string.Format("{0}_{1}", mat.mode, mat.protection_bit);
		}

		public override bool CanWritePaddingPaket(int referencePaketNr, PaddingDirection direction)
		{
			string type, mode;
			MpegAudioType mat;

			this.CreatePaddingParameter(referencePaketNr, direction, out mat, out type, out mode);

			// Unsupported frames report false here instead of throwing as WritePaddingPakets does.
			if (type == string.Empty)
				return false;

			return SilenceHandler.Current.HasSample(type, mat.Bitrate, mat.Samplerate, mode);
		}

		public override void WritePaddingPakets(AVStreamWriter fs, int referencePaketNr, int paketCount, PaddingDirection direction)
		{
			string type, mode;
			MpegAudioType mat;

			this.CreatePaddingParameter(referencePaketNr, direction, out mat, out type, out mode);

			if (type == string.Empty)
				throw new System.ArgumentException();

			SilenceHandler.Current.WriteSample(fs, type, mat.Bitrate, mat.Samplerate, mode, paketCount);
		}

		#endregion

	}
}
