/*
 * Builds a frame index of a raw DTS audio file. After skipping any ID3 header, it slides to each
 * sync word, decodes the header that follows and jumps ahead by the frame length. Each header gets
 * a running start time and is appended to IndexList, and progress and cancellation are checked
 * once per frame.
 */
using System.IO;

namespace Zenrario.AVStreams
{
	public class DTSAudio : BasicAudioStream
	{
		private AudioMode audio_mode;
	
		public DTSAudio(AudioMode am)
		{
			audio_mode = am;
		}

		#region implemented abstract members of BasicPacketStream


		public override string StreamExtension
		{
			get
			{
				return ".dts";
			}
		}

		public override void CreateIndex(string FileName, IProcessInformation pi)
		{
			// The index is built only once per instance; a non-empty usedFile means the scan has
			// already run.
			if (usedFile!="") return;
			usedFile=FileName;
			IndexList=new AudioList();
			pi.PercentageComplete=0;
			pi.ProgressDescription="~SCANNING_AUDIO";
			DTSAudioType Audioheader;
			int id3size;
			AudioType.GetAudioType(FileName,out id3size); //get size of ID3 header
			OpenSource(FileName,true);
			WorkingStream.Seek(id3size,SeekOrigin.Current); //skip ID3 Header
			try
			{
				while (!InputBuffer.IsEOF(WorkingStream))
				{
					pi.PercentageComplete=100m*WorkingStream.Position/WorkingStream.Length;
					SearchNextSyncWord(); //seek to next Syncword
					Audioheader=new DTSAudioType(audio_mode);
					ReadAudioHeader(Audioheader);  //init header values
					// Each frame starts at the previous frame's start plus its duration, so times
					// add up from zero.
					if (IndexList.Count==0)
						Audioheader.absFrameTime=0;
					else
						Audioheader.absFrameTime=IndexList[IndexList.Count -1].absFrameTime + IndexList[IndexList.Count -1].FrameTime;
					IndexList.Add(Audioheader);          //add audio header to list
					if (!ManageLoop()) 
					{
						CloseSource();
						return;        			//stop if cancelled
					}
				}
			}
			catch (EndOfStreamException)
			{
			}
			finally
			{
				CloseSource();
			}
			// Running out of bytes in the middle of a frame ends the scan quietly; this step is
			// skipped after a cancel.
			base.CreateIndex(FileName,pi);
		}

		internal virtual void ReadAudioHeader(DTSAudioType Audioheader)
		{
//starts after sync word
			byte[] tmp=new byte[6];
			WorkingStream.Read(tmp,0,6);
			// The stream is now 10 bytes past the frame start (4 sync bytes plus 6 header bytes),
			// so this records where the sync word began, and the FrameLength-10 seek lands on the
			// next frame.
			Audioheader.Position=WorkingStream.Position-10;
			AssignValues(Audioheader,tmp,0);
			WorkingStream.Seek(Audioheader.FrameLength-10,SeekOrigin.Current);
		}

		internal virtual void AssignValues(DTSAudioType Audioheader,byte[] source,int startpos)
		{
//starts after sync word
			Audioheader.FTYPE=!((source[startpos] & 0x80) == 0);
			Audioheader.SHORT=(byte)((source[startpos] & 0x7C)>>2);
			Audioheader.CPF=!((source[startpos] & 0x02) == 0);
			// Fields are packed MSB first: NBLKS takes the last bit of byte 0 and the top six bits
			// of byte 1.
			Audioheader.NBLKS=(byte)(((source[startpos] & 0x01)<<6) | ((source[startpos+1] & 0xFC) >> 2));
			Audioheader.FSIZE=((source[startpos+1] & 0x03)<<12) | (source[startpos+2]<<4) | ((source[startpos+3] & 0xF0)>>4);
			Audioheader.AMODE=(byte)(((source[startpos+3] & 0x0F)<<2) | ((source[startpos+4] & 0xC0)>>6));
			Audioheader.SFREQ=(byte)((source[startpos+4] & 0x3C)>>2);
			Audioheader.RATE=(byte)(((source[startpos+4] & 0x03)<<3) | ((source[startpos+5] & 0xE0)>>5));
			Audioheader.FrameLength=Audioheader.FSIZE+1;
			// Duration in ms of NBLKS+1 blocks of 32 samples: NBLKS 15 gives 512 samples, which is
			// about 10.67 ms at 48000.
			Audioheader.FrameTime=1000m * (Audioheader.NBLKS + 1) * 32/Audioheader.Samplerate; 
		}

		protected virtual void SearchNextSyncWord()
		{
			uint tmpULong=0;
			// Fills a 4-byte window; later bytes shift in at the bottom, leaving the stream just
			// past the sync word.
			for (int i=0;i<4 && !InputBuffer.IsEOF(WorkingStream);i++)
				tmpULong=(tmpULong<<8) | (byte)WorkingStream.ReadByte();
			while (!InputBuffer.IsEOF(WorkingStream))  
			{        //search syncword   
				if (tmpULong==0x7FFE8001)             //Syncword found
					return;
				tmpULong=(tmpULong<<8) | (byte)WorkingStream.ReadByte();
			}
		}


		public override bool CanWritePaddingPaket(int referencePaketNr, PaddingDirection direction)
		{
			// DTS never allows padding packets.
			return false;
		}

		#endregion
	}








}
