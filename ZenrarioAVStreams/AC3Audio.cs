/*
 * Builds a frame index of an AC-3 file and writes silent AC-3 padding frames. CreateIndex gets the
 * first audio offset from AudioType.GetAudioType. It then repeats three steps: find the 0x0B77
 * sync word, parse the six header bytes after it into an AC3AudioType, and seek to the end of that
 * frame. The stream position is the state these steps share: SearchNextSyncByte leaves it just
 * after the sync word, ReadAudioHeader moves it six bytes further, and CreateIndex seeks the rest
 * of the frame from there. The padding methods take acmod, lfeon, bitrate and sample rate from one
 * indexed frame and hand them to SilenceHandler.
 */
using System;

namespace Zenrario.AVStreams
{
	/// <summary>
	/// Zusammenfassung für AC3Audio.
	/// </summary>
	public class AC3Audio : BasicAudioStream
	{
		public AC3Audio()
		{
		}

        public override string StreamExtension
        {
            get { return ".ac3"; }
        }

        /// <summary>
        /// Slides a two-byte window over the stream, pairing the previous byte with the new one, so
        /// a sync word that starts at an odd offset is still found.
        /// </summary>
        private void SearchNextSyncByte()
        {
            int tmp = WorkingStream.ReadByte();
            while ( !InputBuffer.IsEOF(WorkingStream) )
            {
                int b1 = tmp;
                tmp = WorkingStream.ReadByte();
                uint b2 = (uint) (( b1 << 8 ) + tmp);

                if ( b2 == 0x0B77 )
                    return;
            }

        }
        private void ReadAudioHeader(AC3AudioType Audioheader)
        {
            byte[] header = new byte[6];
            WorkingStream.Read(header, 0, 6);
            // The stream now sits 8 bytes past the frame start (2 sync bytes plus 6 header bytes),
            // so subtracting 8 gives the offset of the sync word.
            Audioheader.Position = WorkingStream.Position - 8;
            Audioheader.crc1 = (header[0] << 8) + header[1];
            Audioheader.fscod = (byte)((header[2] & 0xc0) >> 6);
            Audioheader.frmsizecod = (byte)((header[2] & 0x3f));
            Audioheader.syncframe_words = AC3AudioType.AC3FrameSize[Audioheader.frmsizecod][Audioheader.fscod];
            Audioheader.FrameLength = Audioheader.syncframe_words * 2;
            // Frame bits (words * 16) times 1000 divided by Bitrate; for example, 768 words at a
            // Bitrate of 384000 gives 1000 * 12288 / 384000 = 32.
            Audioheader.FrameTime = 1000 * ( Audioheader.syncframe_words * 16 ) / Audioheader.Bitrate;
            Audioheader.bsid = (byte)(header[3] >> 3);

            Audioheader.bsmod = (byte)((header[3] & 0x7));
            Audioheader.acmod = (byte)(header[4] >> 5);


            UInt16 lfeBits;
            lfeBits = (UInt16)((header[4] << 8) + header[5]);
            // Shifting out the three acmod bits puts the next header bit at bit 15; each following
            // two-bit shift drops one optional AC-3 field that is present only for some acmod
            // values.
            lfeBits <<= 3;

            // Odd acmod other than 1 carries a centre mix level field, which is skipped here.
            if ( ( Audioheader.acmod & 1 ) != 0 &&  Audioheader.acmod != 1 )
                lfeBits <<= 2;
            if ( ( Audioheader.acmod & 4 ) != 0 ) 
                lfeBits <<= 2; // skip surround mix level 
            if ( Audioheader.acmod == 2 ) 
                lfeBits <<= 2; // skip surround 
            // Whatever bit has reached the top after the skips is the LFE flag.
            Audioheader.lfeon = (lfeBits & 0x8000) != 0;
        }
        public override void CreateIndex(string FileName, IProcessInformation pi)
        {
            // The index is built only once per instance; any later call with a non-empty usedFile
            // returns at once, even for a different file name.
            if ( this.usedFile != "" )
                return;
            this.usedFile = FileName;
            IndexList = new AudioList();

            pi.PercentageComplete = 0;
            pi.ProgressDescription = "~SCANNING_AUDIO";
            int startPos;
            AudioType.GetAudioType(FileName, out startPos);

            OpenSource(FileName, true);
            // Skips to the offset where GetAudioType confirmed the first AC-3 frame, so leading
            // bytes are not parsed as frames.
            WorkingStream.Seek(startPos, System.IO.SeekOrigin.Current);

            try
            {
                while ( !InputBuffer.IsEOF(WorkingStream) )
                {
                    pi.PercentageComplete = 100M * WorkingStream.Position / WorkingStream.Length;
                    SearchNextSyncByte();
                    AC3AudioType Audioheader = new AC3AudioType();
                    ReadAudioHeader(Audioheader);
                    // Start times accumulate: with 32 ms frames the first gets 0, the second 32
                    // and the third 64.
                    if ( this.IndexList.Count == 0 )
                        Audioheader.absFrameTime = 0;
                    else
                        Audioheader.absFrameTime = this.IndexList[IndexList.Count - 1].absFrameTime + this.IndexList[IndexList.Count - 1].FrameTime;
                    this.IndexList.Add(Audioheader);
                    // ReadAudioHeader left the stream 8 bytes into the frame, so this lands on the
                    // next frame's first byte.
                    WorkingStream.Seek(Audioheader.syncframe_words * 2 - 8, System.IO.SeekOrigin.Current);
                    // If ManageLoop returns false, indexing stops early and base.CreateIndex is
                    // not called.
                    if ( !BasicPacketStream.ManageLoop() )
                    {
                        CloseSource();
                        return;
                    }
                }
            }
            catch ( System.IO.EndOfStreamException )
            {
                // Das Ende einfach ignorieren, es kann ja nunmal der Fall ein das man
                // im Dolby Stream mit header sucht
            }
            finally
            {
                CloseSource();
            }
            base.CreateIndex(FileName, pi);
        }

        private void CreatePaddingParameter(int referencePaketNr, PaddingDirection direction, out AC3AudioType ac3t, out string mode)
        {
            // An out-of-range index is clamped to the first frame for Left and the last frame for
            // Right; other directions keep it unchanged.
            if ( referencePaketNr < 0 || referencePaketNr >= SamplesCount )
            {
                if ( direction == PaddingDirection.Left )
                    referencePaketNr = 0;
                if ( direction == PaddingDirection.Right )
                    referencePaketNr = SamplesCount - 1;
            }
            ac3t = (AC3AudioType)this.GetSample(referencePaketNr);
            // Mode key from channel mode and LFE flag; for example, acmod 2 with lfeon false gives
            // "2_False".
            mode = String.Format("{0}_{1}", ac3t.acmod, ac3t.lfeon);
        }

        public override bool CanWritePaddingPaket(int referencePaketNr, PaddingDirection direction)
        {
            AC3AudioType ac3t;
            string mode;
            this.CreatePaddingParameter(referencePaketNr, direction, out ac3t, out mode);
            return SilenceHandler.Current.HasSample("ac3", ac3t.Bitrate, ac3t.Samplerate, mode);
        }

        public override void WritePaddingPakets(AVStreamWriter fs, int referencePaketNr, int paketCount, PaddingDirection direction)
        {
            AC3AudioType ac3t;
            string mode;
            this.CreatePaddingParameter(referencePaketNr, direction, out ac3t, out mode);
            SilenceHandler.Current.WriteSample(fs, "ac3", ac3t.Bitrate, ac3t.Samplerate, mode, paketCount);
        }
	}
}
