namespace Zenrario.AVStreams
{
	/// <summary>
	/// Header of one DTS frame, from a 16-bit or a packed 14-bit stream.
	/// </summary>
	public class DTSAudioType : AudioType
	{
		private static readonly int[] Samplerates = new int[]
		{
			0, 8000, 16000, 32000, 0, 0, 11025, 22050, 44100, 0, 0, 12000, 24000, 48000, 0, 0
		};

		/// <summary>
		/// Bit rates in bit/s by RATE; the last three codes (open, variable, lossless) give 0.
		/// </summary>
		private static readonly int[] Bitrates = new int[]
		{
			32000, 56000, 64000, 96000, 112000, 128000, 192000, 224000, 256000, 320000, 384000,
			448000, 512000, 576000, 640000, 768000, 960000, 1024000, 1152000, 1280000, 1344000,
			1408000, 1411200, 1472000, 1536000, 1920000, 2048000, 3072000, 3840000, 0, 0, 0
		};

		private static readonly string[] ChannelModes = new string[]
		{
			"1/0", "1+1", "2/0", "2/0 (L+R, L-R)", "2/0 (Lt, Rt)", "3/0", "2/1", "3/1", "2/2", "3/2"
		};

		private AudioMode audioMode;

		public bool FTYPE;
		public byte SHORT;
		public bool CPF;
		public byte NBLKS;
		public int FSIZE;
		public byte AMODE;
		public byte SFREQ;
		public byte RATE;

		public DTSAudioType(AudioMode am)
		{
			audioMode = am;
		}

		public override string Description
		{
			get { return audioMode == AudioMode.DTS14 ? "DTS 14-bit" : "DTS"; }
		}

		public override string Mode
		{
			get { return AMODE < ChannelModes.Length ? ChannelModes[AMODE] : "AMODE " + AMODE; }
		}

		public override int Bitrate
		{
			get { return Bitrates[RATE]; }
		}

		public override int Samplerate
		{
			get { return Samplerates[SFREQ]; }
		}
	}
}
