namespace Zenrario.AVStreams
{
	/// <summary>
	/// Header of one AC-3 sync frame.
	/// </summary>
	public class AC3AudioType : AudioType
	{
		/// <summary>
		/// Bit rates in kbit/s of the frame size codes 0 to 37, two codes per rate.
		/// </summary>
		private static readonly int[] BitrateKbps = new int[]
		{
			32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 384, 448, 512, 576, 640
		};

		private static readonly int[] Samplerates = new int[] { 48000, 44100, 32000, 0 };

		private static readonly string[] ChannelModes = new string[]
		{
			"1+1", "1/0", "2/0", "3/0", "2/1", "3/1", "2/2", "3/2"
		};

		/// <summary>
		/// Words (16 bits) per sync frame by the 6-bit frame size code and the 2-bit sample rate
		/// code; reserved codes give 0.
		/// </summary>
		public static readonly int[][] AC3FrameSize = CreateFrameSizes();

		public int crc1;
		public byte fscod;
		public byte frmsizecod;
		public int syncframe_words;
		public byte bsid;
		public byte bsmod;
		public byte acmod;
		public bool lfeon;

		public AC3AudioType()
		{
		}

		/// <summary>
		/// A frame holds 1536 samples: at 44.1 kHz odd codes take the word that the even ones
		/// round off.
		/// </summary>
		private static int[][] CreateFrameSizes()
		{
			int[][] sizes = new int[64][];
			for (int code = 0; code < 64; code++)
			{
				sizes[code] = new int[4];
				if (code < 2 * BitrateKbps.Length)
				{
					int kbps = BitrateKbps[code >> 1];
					sizes[code][0] = kbps * 2;
					sizes[code][1] = kbps * 320 / 147 + (code & 1);
					sizes[code][2] = kbps * 3;
				}
			}
			return sizes;
		}

		public override string Description
		{
			get { return "AC3"; }
		}

		public override string Mode
		{
			get { return ChannelModes[acmod] + (lfeon ? ".1" : ""); }
		}

		public override int Bitrate
		{
			get { return frmsizecod >> 1 < BitrateKbps.Length ? BitrateKbps[frmsizecod >> 1] * 1000 : 0; }
		}

		public override int Samplerate
		{
			get { return Samplerates[fscod]; }
		}
	}
}
