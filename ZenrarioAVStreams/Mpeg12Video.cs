using System.IO;

namespace Zenrario.AVStreams
{
	/// <summary>
	/// MPEG-1/2 video elementary stream
	/// </summary>
	public class Mpeg12Video : BasicVideoStream
	{
		private IndexContainer index = null;
		private CachedStoreResult cacheResult = CachedStoreResult.none;

		public Mpeg12Video()
		{
		}

		/// <summary>
		/// Moves past the next 00 00 01; false when the buffer ends before one.
		/// </summary>
		public static bool NextStartCode(InputBuffer inBuf)
		{
			int zeros = 0;
			try
			{
				while (true)
				{
					int b = inBuf.ReadByte();
					if (b == 1 && zeros >= 2)
						return true;
					zeros = b == 0 ? zeros + 1 : 0;
				}
			}
			catch (EndOfStreamException)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads the index from FileName + ".info" or the .idd file; otherwise scans the stream for
		/// its headers and writes the .info file.
		/// </summary>
		public override void CreateIndex(string FileName, IProcessInformation pi)
		{
			if (usedFile != "")
				return;
			usedFile = FileName;

			cacheResult = IndexContainer.Deserialize(FileName, pi, out index);
			if (cacheResult == CachedStoreResult.none)
			{
				index = new IndexContainer();
				pi.PercentageComplete = 0;
				pi.ProgressDescription = "~SCANNING_VIDEO";
				OpenSource(FileName, true);
				try
				{
					while (NextStartCode(InputBuffer))
					{
						Mpeg12Object m2o = null;
						switch (InputBuffer.ReadByte())
						{
							case Mpeg12VideoConst.SequenceStartCode:
								m2o = new Sequence();
								break;
							case Mpeg12VideoConst.GroupStartCode:
								m2o = new GOP();
								break;
							case Mpeg12VideoConst.PictureStartCode:
								m2o = new Picture();
								break;
							case Mpeg12VideoConst.SequenceEndCode:
								m2o = new SequenceEnd();
								break;
						}
						if (m2o != null)
						{
							m2o.Parse(InputBuffer, false);
							index.IndexList.Add(m2o);
						}
						pi.PercentageComplete = 100m * InputBuffer.Position / InputBuffer.Length;
						if (!ManageLoop())
							return;
					}
				}
				catch (EndOfStreamException)
				{
				}
				finally
				{
					// A stream without a sequence end code ends at the end of the file.
					if (!(index.IndexList.LastObject is SequenceEnd))
					{
						SequenceEnd end = new SequenceEnd();
						end.adress = InputBuffer.Length;
						index.IndexList.Add(end);
					}
					CloseSource();
				}
				index.Serialize(FileName + ".info");
			}

			index.IndexList.Open(FileName);
			index.IndexList.CreatePictureDecoderOrder();
			fps = Mpeg12VideoConst.MpegFrameRate[index.IndexList.Sequence0.frame_rate_code];
			base.CreateIndex(FileName, pi);
		}

		/// <summary>
		/// True when the index was read from a .info or .idd file instead of a scan.
		/// </summary>
		public bool IndexFromCache
		{
			get { return cacheResult != CachedStoreResult.none; }
		}

		public IndexContainer Index
		{
			get { return index; }
		}

		public override int PicturesCount
		{
			get { return index.IndexList.PicturesCount; }
		}

		/// <summary>
		/// The picture at index in display order, parsed.
		/// </summary>
		public override Picture GetPicture(int index)
		{
			return this.index.IndexList.PictureDecoderOrderSecure(index);
		}

		public int CalculateNextFramePos(int actual_pos, FrameType ft)
		{
			return index.IndexList.CalculateNextFramePos(actual_pos, ft);
		}

		public int CalculatePrevFramePos(int actual_pos, FrameType ft)
		{
			return index.IndexList.CalculatePrevFramePos(actual_pos, ft);
		}

		public override void RecalcBitrate()
		{
			index.IndexList.RecalculateBitrate();
		}

		public override string StreamExtension
		{
			get { return index != null && !index.IndexList.Sequence0.sequence_extension_exist ? ".m1v" : ".m2v"; }
		}
	}
}
