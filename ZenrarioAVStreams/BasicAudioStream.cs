using System;
using System.Collections;
using System.IO;

namespace Zenrario.AVStreams
{
	/// <summary>
	/// Base of the audio streams: the frame index, times, cutting and padding.
	/// </summary>
	public abstract class BasicAudioStream : BasicPacketStream
	{
		protected AudioList IndexList = null;
		private int startDelay = 0;
		private ArrayList interestingPoints = new ArrayList();

		protected BasicAudioStream()
		{
		}

		public virtual AudioType GetSample(int index)
		{
			return IndexList[index];
		}

		public virtual int SamplesCount
		{
			get { return IndexList.Count; }
		}

		/// <summary>
		/// Index of the last frame that starts at or before Time, -1 when none does.
		/// </summary>
		public virtual int GetLessOrSame(decimal Time)
		{
			int index = IndexList.BinarySearch(Time);
			if (index < 0)
				index = ~index - 1;
			return index;
		}

		/// <summary>
		/// Play time in ms from the start of the first frame to the end of the last.
		/// </summary>
		public virtual decimal Length
		{
			get { return GetSample(SamplesCount - 1).absFrameEndTime - GetSample(0).absFrameTime; }
		}

		/// <summary>
		/// Delay of the first frame in ms; setting it shifts every frame time.
		/// </summary>
		public virtual int StartDelay
		{
			get { return startDelay; }
			set
			{
				foreach (AudioType frame in IndexList)
					frame.absFrameTime += value - startDelay;
				startDelay = value;
				ParseForInterestingStreamPoints();
			}
		}

		/// <summary>
		/// Bytes of frames StartFrame to EndFrame, and of the padding frames that can be written.
		/// </summary>
		public virtual long CalculateLength(CutInfo ci)
		{
			AudioType first = GetSample(ci.StartFrame);
			AudioType last = GetSample(ci.EndFrame);
			long length = last.Position + last.FrameLength - first.Position;
			AudioCutInfo aci = ci as AudioCutInfo;
			if (aci != null)
			{
				if (aci.LeftPaddingFrames > 0 && CanWritePaddingPaket(ci.StartFrame, PaddingDirection.Left))
					length += (long)aci.LeftPaddingFrames * first.FrameLength;
				if (aci.RightPaddingFrames > 0 && CanWritePaddingPaket(ci.EndFrame, PaddingDirection.Right))
					length += (long)aci.RightPaddingFrames * last.FrameLength;
			}
			return length;
		}

		/// <summary>
		/// Points where a frame's description, mode, bitrate or sample rate differs from the frame
		/// before it.
		/// </summary>
		public ArrayList InterestingPoints
		{
			get { return interestingPoints; }
		}

		protected override void ParseForInterestingStreamPoints()
		{
			interestingPoints = new ArrayList();
			for (int i = 1; i < SamplesCount; i++)
			{
				AudioType prev = GetSample(i - 1);
				AudioType cur = GetSample(i);
				if (cur.Description != prev.Description || cur.Mode != prev.Mode || cur.Bitrate != prev.Bitrate || cur.Samplerate != prev.Samplerate)
					interestingPoints.Add(new StreamInfoPoint("Frame {0} at {1} ms: {2} {3}, {4} bit/s, {5} Hz",
						new object[] { i, cur.absFrameTime, cur.Description, cur.Mode, cur.Bitrate, cur.Samplerate }));
			}
		}

		public virtual AVStreamWriter CreateWriter(string filename)
		{
			return new AudioStreamWriter(filename);
		}

		/// <summary>
		/// Copies frames start to end, both included, to fs.
		/// </summary>
		public virtual void Cut(AVStreamWriter fs, int start, int end)
		{
			fs.PI.PercentageComplete = 0;
			try
			{
				OpenSource(usedFile, false);
				CopySegment(fs, GetSample(start).Position, GetSample(end).Position + GetSample(end).FrameLength - 1);
			}
			finally
			{
				CloseSource();
			}
		}

		/// <summary>
		/// Copies the bytes firstByte to lastByte, both included, of the open source to fs.
		/// </summary>
		protected void CopySegment(AVStreamWriter fs, long firstByte, long lastByte)
		{
			byte[] data = new byte[0x10000];
			long total = lastByte - firstByte + 1;
			long done = 0;
			WorkingStream.Seek(firstByte, SeekOrigin.Begin);
			while (done < total && ManageLoop())
			{
				int count = (int)Math.Min(data.Length, total - done);
				WorkingStream.Read(data, 0, count);
				fs.Write(data, 0, count);
				done += count;
				fs.PI.PercentageComplete = 100m * done / total;
			}
		}

		public abstract bool CanWritePaddingPaket(int referencePaketNr, PaddingDirection direction);

		public virtual void WritePaddingPakets(AVStreamWriter fs, int referencePaketNr, int paketCount, PaddingDirection direction)
		{
			throw new NotSupportedException();
		}
	}
}
