namespace Zenrario.AVStreams
{
	/// <summary>
	/// Header of one MPEG audio frame. Version 3 is MPEG-1, 2 MPEG-2 and 0 MPEG-2.5; Layer 3 is
	/// Layer I, 2 Layer II and 1 Layer III.
	/// </summary>
	public class MpegAudioType : AudioType
	{
		/// <summary>
		/// Bit rates in kbit/s by table (MPEG-1 Layer I, II, III, MPEG-2 Layer I, II and III) and
		/// bitrate_index; index 15 is invalid.
		/// </summary>
		private static readonly int[][] BitrateKbps = new int[][]
		{
			new int[] { 0, 32, 64, 96, 128, 160, 192, 224, 256, 288, 320, 352, 384, 416, 448, 0 },
			new int[] { 0, 32, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 384, 0 },
			new int[] { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 0 },
			new int[] { 0, 32, 48, 56, 64, 80, 96, 112, 128, 144, 160, 176, 192, 224, 256, 0 },
			new int[] { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160, 0 }
		};

		/// <summary>
		/// Sample rates by Version and sampling_frequency; version 1 and index 3 are reserved.
		/// </summary>
		private static readonly int[][] Samplerates = new int[][]
		{
			new int[] { 11025, 12000, 8000, 0 },
			new int[] { 0, 0, 0, 0 },
			new int[] { 22050, 24000, 16000, 0 },
			new int[] { 44100, 48000, 32000, 0 }
		};

		private static readonly string[] Versions = new string[] { "MPEG-2.5", "MPEG-?", "MPEG-2", "MPEG-1" };
		private static readonly string[] Layers = new string[] { "Layer ?", "Layer III", "Layer II", "Layer I" };
		private static readonly string[] Modes = new string[] { "Stereo", "Joint stereo", "Dual channel", "Mono" };

		public byte Version;
		public byte Layer;
		public bool protection_bit;
		public byte bitrate_index;
		public byte sampling_frequency;
		public bool padding_bit;
		public bool private_bit;
		public byte mode;
		public byte mode_extension;
		public bool copyright;
		public bool original_home;
		public byte emphasis;

		public MpegAudioType()
		{
		}

		public override string Description
		{
			get { return Versions[Version] + " " + Layers[Layer]; }
		}

		public override string Mode
		{
			get { return Modes[mode]; }
		}

		public override int Bitrate
		{
			get
			{
				if (Layer == 0 || Version == 1)
					return 0;
				int table = Version == 3 ? 3 - Layer : (Layer == 3 ? 3 : 4);
				return BitrateKbps[table][bitrate_index] * 1000;
			}
		}

		public override int Samplerate
		{
			get { return Samplerates[Version][sampling_frequency]; }
		}
	}
}
