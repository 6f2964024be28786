using System.Collections;
using System.IO;
using System.Reflection;

namespace Zenrario.AVStreams
{
	/// <summary>
	/// Silent frames shipped in the Silence folder beside the assembly, one file per type,
	/// bitrate, sample rate and mode, such as ac3_192000_48000_2_False.ac3.
	/// </summary>
	public class SilenceHandler
	{
		private static SilenceHandler current = new SilenceHandler();
		private string folder;
		private Hashtable samples = new Hashtable();

		private SilenceHandler()
		{
			folder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Silence");
		}

		public static SilenceHandler Current
		{
			get { return current; }
		}

		private string SampleFile(string type, int bitrate, int samplerate, string mode)
		{
			return Path.Combine(folder, string.Format("{0}_{1}_{2}_{3}.{0}", type, bitrate, samplerate, mode));
		}

		public bool HasSample(string type, int bitrate, int samplerate, string mode)
		{
			return File.Exists(SampleFile(type, bitrate, samplerate, mode));
		}

		/// <summary>
		/// Writes the silent frame count times.
		/// </summary>
		public void WriteSample(AVStreamWriter writer, string type, int bitrate, int samplerate, string mode, int count)
		{
			string file = SampleFile(type, bitrate, samplerate, mode);
			byte[] sample = (byte[])samples[file];
			if (sample == null)
			{
				sample = File.ReadAllBytes(file);
				samples[file] = sample;
			}
			for (int i = 0; i < count; i++)
				writer.Write(sample, 0, sample.Length);
		}
	}
}
