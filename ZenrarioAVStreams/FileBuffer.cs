/*
 * Reads a file through a 64 KiB window that Fill reloads at read_pos whenever read_pos leaves it,
 * so Seek only moves read_pos and the file is read again on the next read. Peek reads ahead and
 * puts read_pos back.
 */
using System;
using System.IO;

namespace Zenrario.AVStreams
{
	/// <summary>
	/// Reads a file through a window of 64 KiB; read_pos is the position in the file.
	/// </summary>
	public class FileBuffer : InputBuffer
	{
		private FileStream file;
		private long bufferStart;
		private int bufferCount;

		public FileBuffer(string fileName)
		{
			file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			buffer = new byte[0x10000];
		}

		/// <summary>
		/// Loads the window at read_pos when read_pos lies outside it; false at the end of the file.
		/// </summary>
		private bool Fill()
		{
			// With bufferStart 0 and bufferCount 65536, read_pos 65536 lies outside the window, so
			// the window is reloaded starting there.
			if (read_pos < bufferStart || read_pos >= bufferStart + bufferCount)
			{
				bufferStart = read_pos;
				file.Seek(read_pos, SeekOrigin.Begin);
				bufferCount = file.Read(buffer, 0, buffer.Length);
			}
			return read_pos >= bufferStart && read_pos < bufferStart + bufferCount;
		}

		public override int ReadByte()
		{
			if (!Fill())
				throw new EndOfStreamException();
			return buffer[read_pos++ - bufferStart];
		}

		public override int Read(byte[] dest, int offset, int count)
		{
			int done = 0;
			while (done < count)
			{
				if (!Fill())
					throw new EndOfStreamException();
				// Copies only what the window still holds: for count 100 with 40 bytes left, 40
				// are copied, then the loop refills.
				int n = (int)Math.Min(count - done, bufferStart + bufferCount - read_pos);
				Array.Copy(buffer, read_pos - bufferStart, dest, offset + done, n);
				read_pos += n;
				done += n;
			}
			return done;
		}

		public override byte Peek(int offset)
		{
			long pos = read_pos;
			read_pos += offset;
			try
			{
				return (byte)ReadByte();
			}
			finally
			{
				// Restored even when ReadByte throws past the end.
				read_pos = pos;
			}
		}

		public override long Length
		{
			get { return file.Length; }
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			switch (origin)
			{
				case SeekOrigin.Begin:
					read_pos = offset;
					break;
				case SeekOrigin.Current:
					read_pos += offset;
					break;
				default:
					// SeekOrigin.End counts from the file length, so a negative offset moves back
					// from the end.
					read_pos = Length + offset;
					break;
			}
			return read_pos;
		}

		public override void Close()
		{
			file.Close();
			base.Close();
		}
	}
}
