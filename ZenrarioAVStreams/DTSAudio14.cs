/*
 * Handles DTS stored 14 bits per 16-bit word: the sync search and header reads work on unpacked
 * bytes and reuse the base field decoding.
 */
using System.IO;



namespace Zenrario.AVStreams
{
	public class DTSAudio14 : DTSAudio
	{
		public DTSAudio14(AudioMode am)
			: base(am)
		{
		}

		internal override void ReadAudioHeader(DTSAudioType Audioheader)
		{
			// The sync search stops after a 6-byte window, so stepping back 6 returns to the frame
			// start; unpacked byte 4 follows the sync word.
			WorkingStream.Seek(-6,SeekOrigin.Current);
			Audioheader.Position=WorkingStream.Position;
			byte[] source=new byte[14];
			WorkingStream.Read(source,0,14);
			AssignValues(Audioheader,Zenrario.Common.Helper.FourteenToSixteen(source,0,7),4);
			// Converts to packed bytes, for example 2048 × 16 / 14 ≈ 2340.
			Audioheader.FrameLength=Audioheader.FrameLength*16/14;
			WorkingStream.Seek(Audioheader.FrameLength-14,SeekOrigin.Current);        
		}

		protected override void SearchNextSyncWord()
		{
			byte[] tmp=new byte[6];
			WorkingStream.Read(tmp,0,6);
			while (!InputBuffer.IsEOF(WorkingStream))  
			{        
				byte[] unpacked=Zenrario.Common.Helper.FourteenToSixteen(tmp,0,3);                         //search syncword 
				if (unpacked[0]==0x7F && unpacked[1]==0xFE && unpacked[2]==0x80  && unpacked[3]==0x01 )
					return;
				for (int i=0;i<5;i++)
					tmp[i]=tmp[i+1];
				tmp[5]=(byte)WorkingStream.ReadByte();			
			}        
		}
	}
}
