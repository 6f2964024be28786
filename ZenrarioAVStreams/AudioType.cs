/*
 * Defines the base record for one audio frame and detects which audio format a file holds. Each
 * frame stores its byte position, length, duration and absolute start time. Frames are ordered by
 * start time, so lists of them can be sorted and binary-searched. GetAudioType scans the start of
 * a file byte by byte for an AC-3, MPEG, RIFF/PCM or DTS header and returns the format together
 * with the offset where it was found. Create turns that format into the matching stream class.
 */
using System;
using Zenrario.Common;

namespace Zenrario.AVStreams
{
	/// <summary>
	/// Zusammenfassung für AudioType.
	/// </summary>
	public class AudioType : IComparable
	{
		public long Position;
		public decimal FrameTime;
		/// <summary>
		/// Absolute start of the frame: the sum of the durations of all earlier frames in the
		/// index.
		/// </summary>
		public decimal absFrameTime;
		public int FrameLength;

		/// <summary>
		/// The base returns empty strings and zero for Description, Mode, Bitrate and Samplerate;
		/// frame types that know these values override them.
		/// </summary>
		virtual public string Description
			/*liefert die Beschreibung des aktuellen Frames als string*/
		{
			get{ return ""; }
		}

		virtual public string Mode
		{
			get { return ""; }
		}

		virtual public int Bitrate
		{
			get { return 0; }
		}

		virtual public int Samplerate
		{
			get { return 0; }
		}

		/// <summary>
		/// For example, a frame starting at 64 with FrameTime 32 ends at 96.
		/// </summary>
		virtual public decimal absFrameEndTime
		{
			get { return this.absFrameTime + this.FrameTime; }
		}

		/// <summary>
		/// Only absFrameTime is compared, so two frames with the same start count as equal. obj
		/// must be a non-null AudioType, or the cast or the field access throws.
		/// </summary>
		public int CompareTo(object obj)
		{
			AudioType a = (AudioType) obj;
			return this.absFrameTime.CompareTo(a.absFrameTime);
		}

        /// <summary>
        /// Tests run in order at each offset, and the first confirmed match ends the scan; startPos
        /// is then that match's offset. If the file does not exist, the result is Unkown with
        /// startPos 0.
        /// </summary>
        public static AudioMode GetAudioType(string FileName, out int startPos)
        {
            AudioMode mode = AudioMode.Unkown;

            startPos = 0;
            try
            {

                if ( System.IO.File.Exists(FileName) )
                {
                    // Only the first 0x10000 bytes are examined, so a header lying further into
                    // the file is not found.
                    Byte[] inputBuffer = new Byte[0x10000];
                    int readItems;

                    using ( System.IO.FileStream fs = System.IO.File.OpenRead(FileName) )
                    {
                        readItems = fs.Read(inputBuffer, 0, 0x10000);
                    }
                    // Suche nach dem Anfang des Audiostroms
                    startPos = 0;
                    // Stops one byte before the end so that startPos + 1 is always inside the data
                    // read.
                    while ( startPos < readItems - 1 )
                    {
                        UInt32 testPattern = (UInt32)((inputBuffer[startPos] << 8) + inputBuffer[startPos + 1]);

                        // Pruefe Dolby synhword
                        if ( testPattern == 0x0b77 )
                        {
                            // Byte startPos + 4 follows the two sync bytes and the two CRC bytes
                            // and holds fscod and frmsizecod, split the same way as in
                            // AC3Audio.ReadAudioHeader; the word count is doubled to give bytes.
                            int needBufferSize = 2 * AC3AudioType.AC3FrameSize[inputBuffer[startPos + 4] & 0x3f][(inputBuffer[startPos + 4] & 0xc0) >> 6];
                            // A candidate is accepted only if the next sync word is also in the
                            // buffer. For example, a 1536-byte frame at offset 10 needs 0x0B77 at
                            // bytes 1546 and 1547.
                            if ( needBufferSize > 0 && startPos + needBufferSize + 1 < readItems )
                            {
                                if ( ( ( inputBuffer[startPos + needBufferSize] << 8 ) + inputBuffer[startPos + needBufferSize + 1] ) == 0x0b77 )
                                {
                                    mode = AudioMode.AC3;
                                    break;
                                }
                            }
                        }

                        // Pruefe Mpeg Header
                        if ( ( testPattern & 0xffe0 ) == 0xffe0 )
                        {
                            // The 0xFFE0 mask keeps the top 11 bits; the candidate is accepted
                            // only if the same pattern appears again FrameLength bytes later.
                            MpegAudioType header = new MpegAudioType();
                            MpegAudio.ParseAudioHeader(inputBuffer, startPos + 1, header);
                            if ( header.FrameLength > 0 && startPos + header.FrameLength + 1 < readItems )
                            {
                                if ( ( ( ( inputBuffer[startPos + header.FrameLength] << 8 ) + inputBuffer[startPos + 1 + header.FrameLength] ) & 0xffe0 ) == 0xffe0 )
                                {
                                    mode = AudioMode.Mpeg;
                                    break;
                                }
                            }
                        }

                        //Test for riff header
                        if ( startPos == 0 && testPattern == 0x5249 )
                        {
                            // Runs only at offset 0, and every path inside ends in break. A file
                            // starting with these two bytes is therefore either PCM or Unkown and
                            // is never scanned further.
                            using ( System.IO.MemoryStream ms = new System.IO.MemoryStream(inputBuffer) )
                            {
                                System.IO.BinaryReader br = new System.IO.BinaryReader(ms);
                                if ( br.ReadUInt32() != PCMAudio.ChunkID )
                                    break;
                                // BinaryReader reads little-endian; offset 8 holds the RIFF form
                                // type that follows the chunk ID and size.
                                br.BaseStream.Seek(8, System.IO.SeekOrigin.Begin);
                                if ( br.ReadUInt32() != PCMAudio.Format )
                                    break;
                                int pos = PCMAudio.FindChunk(PCMAudio.Subchunk1ID, inputBuffer, readItems);
                                if ( pos == -1 )
                                    break;
                                br.BaseStream.Seek(pos, System.IO.SeekOrigin.Begin);
                                Int32 chunkSize = br.ReadInt32();
                                // The value read at pos is taken as the format chunk size, and the
                                // format tag is read right after it.
                                if ( chunkSize == 16 || chunkSize == 18 )
                                {
                                    Int16 format = br.ReadInt16();
                                    if ( format == PCMAudio.AudioFormat )
                                    {
                                        // Daten suchen
                                        pos = PCMAudio.FindChunk(PCMAudio.Subchunk2ID, inputBuffer, readItems);
                                        // PCM is reported only if the data chunk also lies within
                                        // the bytes read.
                                        if ( pos != -1 )
                                            mode = AudioMode.PCM;
                                    }
                                }
                                break;
                            }
                        }

                        //Test for DTS 16bit header
                        if ( testPattern == 0x7ffe && startPos + 3 < readItems )
                        {
                            // The 16-bit DTS form needs all four bytes 7F FE 80 01 in a row.
                            UInt32 test2bytePattern = (UInt32)((inputBuffer[startPos + 2] << 8) + inputBuffer[startPos + 3]);
                            if ( test2bytePattern == 0x8001 )
                            {
                                mode = AudioMode.DTS16;
                                break;
                            }
                        }

                        //Test for DTS 14bit Header
                        if ( testPattern == 0xff1f && startPos + 6 < readItems )
                        {
                            // The 14-bit form counts only if the converted bytes equal the same 7F
                            // FE 80 01 pattern as the 16-bit sync.
                            byte[] convert = Helper.FourteenToSixteen(inputBuffer, startPos, 3); //konvertiere 8 bytes(=7 14bit-worte)
                            if ( convert[0] == 0x7f && convert[1] == 0xfe && convert[2] == 0x80 && convert[3] == 0x1 )
                            {
                                mode = AudioMode.DTS14;
                                break;
                            }
                        }

                        // When no test ever matches, the scan ends with startPos at readItems - 1
                        // and the mode still Unkown.
                        startPos++;
                    }
                }
            }
            catch
            {
                // Any exception during reading or parsing yields Unkown; startPos keeps whatever
                // value it had reached.
                mode = AudioMode.Unkown;
            }
            return mode;
        }
        /// <summary>
        /// Unkown and any unlisted mode return null, so callers must check the result before using
        /// it.
        /// </summary>
        public static BasicAudioStream Create(AudioMode mode)
        {
            switch ( mode )
            {
                case AudioMode.AC3:
                    return new AC3Audio();
                case AudioMode.Mpeg:
                    return new MpegAudio();
                case AudioMode.PCM:
                    return new PCMAudio();
                case AudioMode.DTS14:
                    return new DTSAudio14(mode);
                case AudioMode.DTS16:
                    return new DTSAudio(mode);
                default:
                    return null;
            }
        }
	}
}
