using System;
using System.IO;

namespace Zenrario.AVStreams
{
	/// <summary>
	/// Read-only stream over a byte buffer. Reading past the end throws EndOfStreamException,
	/// which ends the scans.
	/// </summary>
	public abstract class InputBuffer : Stream
	{
		protected byte[] buffer;
		protected long read_pos;

		public override int ReadByte()
		{
			if (read_pos >= buffer.Length)
				throw new EndOfStreamException();
			return buffer[read_pos++];
		}

		/// <summary>
		/// The byte offset bytes ahead of the read position, which is left unchanged.
		/// </summary>
		public virtual byte Peek(int offset)
		{
			return buffer[read_pos + offset];
		}

		/// <summary>
		/// Fills count bytes or throws EndOfStreamException after taking what is left.
		/// </summary>
		public override int Read(byte[] dest, int offset, int count)
		{
			for (int i = 0; i < count; i++)
				dest[offset + i] = (byte)ReadByte();
			return count;
		}

		public override long Position
		{
			get { return read_pos; }
			set { Seek(value, SeekOrigin.Begin); }
		}

		public bool IsEOF(Stream s)
		{
			return s.Position >= s.Length;
		}

		public override bool CanRead
		{
			get { return true; }
		}

		public override bool CanSeek
		{
			get { return true; }
		}

		public override bool CanWrite
		{
			get { return false; }
		}

		public override void Flush()
		{
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		public override void Write(byte[] data, int offset, int count)
		{
			throw new NotSupportedException();
		}
	}
}
