/*
 * Exposes part of a byte array, from an offset up to an exclusive upper index, as an InputBuffer
 * that reads, peeks and seeks forward through it. Reported positions are shifted by a base
 * position so that they match where these bytes sit in a larger source.
 */
using System;
using System.IO;

namespace Zenrario.AVStreams
{
	public class ArrayBuffer : InputBuffer 
	{		
		int bufferLowerBound;
		int bufferUpperBound;
		long basePosition;

		public ArrayBuffer(byte[] data,long basePos,int offset,int upperBound)
		{
			buffer=data;
			read_pos=basePosition+offset;
			bufferLowerBound=offset;
			bufferUpperBound=upperBound;
			basePosition=basePos;
		}

		#region Basic functions
		/// <summary>
		/// The upper bound is an exclusive array index, so reading at it ends the stream.
		/// </summary>
		public override int ReadByte()
		{
			if (read_pos>=bufferUpperBound) throw new EndOfStreamException();
			return buffer[read_pos++];
		}

		public override long Length
		{
			get
			{
				return bufferUpperBound - bufferLowerBound;
			}
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			switch (origin)
			{
				case SeekOrigin.Current: 
					read_pos+=offset;
					return read_pos;
				default: 
					throw new NotImplementedException() ;
			}
		}
		#endregion			

		public override byte Peek(int offset) 
		{
			if (read_pos + offset >= bufferUpperBound)
				throw new ArgumentException();
			else
				return buffer[read_pos + offset];
		}

		public override long Position  
		{ 
			get 
			{
				return base.Position + basePosition;
			}
		}
	}
}
