/*
 * Describes one PCM sample frame built by PCMAudio.GetSample, carrying its byte position, block
 * size, start time and stream format.
 */
namespace Zenrario.AVStreams
{
	/// <summary>
	/// Summary description for PCMAudioType.
	/// </summary>
	internal class PCMAudioType : AudioType
	{
		public short NumChannels;
		public int SampleRate;
		public int ByteRate;

		public PCMAudioType(long position, int frameLength, decimal absTime, ushort numChannels, uint byteRate, uint sampleRate)
		{
			this.Position		= position;
			this.FrameLength	= frameLength;
			this.absFrameTime	= absTime;

			// Time per frame in ms: 48000 Hz gives about 0.0208.
			this.FrameTime = 1000m / sampleRate;

			this.NumChannels	= (short)numChannels;
			this.ByteRate		= (int)byteRate;
			this.SampleRate		= (int)sampleRate;


		}


		#region Overrides
		public override string Description
		{
			get
			{
				return "PCM";
			}
		}

		public override string Mode
		{
			get
			{
				return string.Format("{0} channels", this.NumChannels);
			}
		}

		public override int Bitrate
		{
			get
			{
				// Bits per second from the byte rate: 192000 becomes 1536000.
				return this.ByteRate * 8;
			}
		}

		public override int Samplerate
		{
			get
			{
				return this.SampleRate;
			}
		}
		#endregion

	}
}
