using System;

namespace Zenrario.AVStreams
{
	/// <summary>
	/// Zusammenfassung für AudioStream.
	/// </summary>
	public class AudioStreamWriter : AVStreamWriter, IDisposable
	{
		/// <summary>
		/// Adds nothing to AVStreamWriter. It exists only as a distinct audio output type.
		/// </summary>
		public AudioStreamWriter(string filename):base(filename)
		{
		}
	}
}
