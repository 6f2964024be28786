/*
 * Finishes a WAVE file on Close by patching the two size fields of the 44-byte header.
 */
using System;
using System.IO;

namespace Zenrario.AVStreams
{
	/// <summary>
	/// Summary description for PCMStreamWriter.
	/// </summary>
	public class PCMStreamWriter : AudioStreamWriter, IDisposable
	{
		public PCMStreamWriter(string filename) : base(filename)
		{

		}

		public override void Close()
		{
			if (IsOpen)
			{
				// Data size is everything after the header; offset 4 gets it plus 36, so 1000 data
				// bytes give 1036.
				long num = Position - 44;

				uint subChunk2 = (uint)num;

				MemoryStream ms = new MemoryStream();

				using (BinaryWriter bw = new BinaryWriter(ms))
				{
					this.Seek(40, SeekOrigin.Begin);
					bw.Write(subChunk2);
					ms.WriteTo(this.BaseStream);

					this.Seek(4, SeekOrigin.Begin);
					bw.BaseStream.Seek(0, SeekOrigin.Begin);
					bw.Write(subChunk2 + 36);
					ms.WriteTo(this.BaseStream);
				}

				base.Close();
			}
		}
	}
}
