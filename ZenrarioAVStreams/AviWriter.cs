/*
 * Writes uncompressed video frames into an AVI file through the Windows avifil32 API. Create picks
 * the YV12 or RGB24 writer. Each writer's constructor sets frame size, row stride and flip flag,
 * then calls InitializeStream, WriteStreamInfo and WritePictureFormat in that order, because each
 * step needs the handle produced by the one before. After that, every AddFrame call writes one
 * frame at the next frame index. The file handle pfile, the stream handle pstream and the frame
 * counter are the state these calls share.
 */
using System;
using Zenrario.Common;

using System.Runtime.InteropServices;

namespace Zenrario.AVStreams
{

	public abstract partial class AviWriter
    {
        internal const uint fccType = 1935960438 /*mmioFOURCC ('v', 'i', 'd', 's'); */;

        /// <summary>
        /// Combined as OF_WRITE | OF_CREATE, so the file is opened for writing and created if it
        /// does not exist.
        /// </summary>
        const int OF_WRITE = 1;
        const int OF_CREATE = 4096;

        IntPtr pfile;

        IntPtr pstream;
        /// <summary>
        /// Position of the next frame in the stream; it advances only after a successful write.
        /// </summary>
        int frame_count;

        /// <summary>
        /// imageSize is the byte count of one frame and strideSize the byte count of one pixel row;
        /// AddFrame uses strideSize only when flipImage is set.
        /// </summary>
        internal uint imageSize;
        internal uint strideSize;
        protected bool flipImage;

        /// <summary>
        /// Sequential layout with Pack = 1 makes the marshalled struct match the Win32 one: 3*4 +
        /// 2*2 + 6*4 = 40 bytes for BITMAPINFOHEADER.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
            internal struct BITMAPINFOHEADER
        {
            public uint biSize;
            public int biWidth;
            public int biHeight;
            public short biPlanes;
            public short biBitCount;
            public uint biCompression;
            public uint biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public uint biClrUsed;
            public uint biClrImportant;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct AVISTREAMINFO
        {
            public uint fccType;
            public uint fccHandler;
            public uint dwFlags;
            public uint dwCaps;
            public ushort wPriority;
            public ushort wLanguage;
            public uint dwScale;
            public uint dwRate;
            public uint dwStart;
            public uint dwLength;
            public uint dwInitialFrames;
            public uint dwSuggestedBufferSize;
            public uint dwQuality;
            public uint dwSampleSize;
            public uint rect_left;
            public uint rect_top;
            public uint rect_right;
            public uint rect_bottom;
            public uint dwEditCount;
            public uint dwFormatChangeCount;
            /// <summary>
            /// The marshaller copies a fixed 64 bytes, so both constructors assign a 64-byte array
            /// before passing the struct.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] szName;
        }

        [DllImport("avifil32.dll")]
        static extern void AVIFileInit();

        [DllImport("avifil32.dll")]
        public static extern Int32 AVIFileOpen(ref IntPtr ppfile, string szFile, int uMode, int pclsidHandler);

        [DllImport("avifil32.dll")]
        static extern Int32 AVIFileCreateStream(IntPtr ptr_pfile,
                                                 out IntPtr ptr_ptr_avi,
                                                 ref AVISTREAMINFO ptr_streaminfo);

        [DllImport("avifil32.dll")]
        static extern Int32 AVIStreamSetFormat(IntPtr aviStream,
                                               int lPos,
                                               ref BITMAPINFOHEADER lpFormat,
                                               int cbFormat);
        [DllImport("avifil32.dll")]
        static extern Int32 AVIStreamWrite(IntPtr aviStream,
                                           int lStart,
                                           int lSamples,
                                           [MarshalAs(UnmanagedType.LPArray), In] byte[] lpBuffer,
                                           int cbBuffer, // lpBuffer of byte (unsigned char *)
                                           int dwFlags,  // In the win sdk flags
                                           int dummy1,
                                           int dummy2);

        [DllImport("avifil32.dll")]
        static extern Int32 AVIStreamRelease(IntPtr aviStream);

        [DllImport("avifil32.dll")]
        static extern Int32 AVIFileRelease(IntPtr pfile);

        [DllImport("avifil32.dll")]
        static extern void AVIFileExit();

        #region public static AviWriter Create(...)
        /// <summary>
        /// Chooses the pixel layout; the chosen constructor opens the file and prepares the stream,
        /// so the returned writer is ready for AddFrame.
        /// </summary>
        public static AviWriter Create(string fileName, decimal frameRate, int width, int height, bool useRGB24)
        {
            if ( useRGB24 )
                return new AviWriterRGB24(fileName, frameRate, width, height);
            else
                return new AviWriterYV12(fileName, frameRate, width, height);
        }
        #endregion

        #region protected void InitializeStream(string fileName)
        protected void InitializeStream(string fileName)
        {
            AVIFileInit();
            // AVIFileInit must run before any other avifil32 call; on success AVIFileOpen fills
            // pfile, which all later calls use.
            int hr = AVIFileOpen(ref pfile, fileName, OF_WRITE | OF_CREATE, 0);
            if ( hr != 0 )
            {
                // Balances the AVIFileInit above before the exception leaves the method.
                AVIFileExit();
                throw new ZenrarioException("AVIFileOpen: FileName={0}, Returns {1}", fileName, hr);
            }
        }
        #endregion

        #region internal void WriteStreamInfo(ref AVISTREAMINFO strhdr)
        internal void WriteStreamInfo(ref AVISTREAMINFO strhdr)
        {
            int hr = AVIFileCreateStream(pfile, out pstream, ref strhdr);
            if ( hr != 0 )
            {
                // Undoes InitializeStream: releases the file, clears the handle and balances
                // AVIFileInit.
                AVIFileRelease(pfile);
                pfile = IntPtr.Zero;
                AVIFileExit();
                throw new ZenrarioException("AVIFileCreateStream return {0}", hr);
            }
        }
        #endregion

        #region internal void WritePictureFormat(ref BITMAPINFOHEADER bi)
        internal void WritePictureFormat(ref BITMAPINFOHEADER bi)
        {
            // The size passed is that of the 40-byte header, so no palette or extra format data
            // follows it.
            int hr = AVIStreamSetFormat(this.pstream, 0, ref bi, Marshal.SizeOf(typeof(BITMAPINFOHEADER)));
            if ( hr != 0 )
            {
                // Closes the writer before throwing, so a failed constructor does not leave the
                // stream open.
                this.Close();
                throw new ZenrarioException("AVIStreamSetFormat returns {0}", hr);
            }
        }
        #endregion

        #region public void AddFrame(byte[] data)
        public void AddFrame(byte[] data)
        {
            // Reverses row order in place, so the caller's array is changed. With 4 rows it swaps
            // 0 with 3 and 1 with 2; with an odd count the middle row stays where it is.
            if ( flipImage )
            {
                byte[] lineB = new byte[strideSize];
                // Number of rows; for example, 640x480 RGB24 gives 921600 / 1920 = 480.
                int count = (int) (imageSize / strideSize);
                for ( int i = 0; i < count / 2; i++ )
                {
                    System.Array.Copy(data, strideSize * i, lineB, 0, strideSize);
                    System.Array.Copy(data, strideSize * (count - 1 - i), data, strideSize * (i), strideSize);
                    System.Array.Copy(lineB, 0, data, strideSize * (count - 1 - i), strideSize);
                }
            }
            // Writes one sample at index frame_count, flagged as a keyframe, taking imageSize
            // bytes from data, so data must hold at least that many bytes.
            int hr = AVIStreamWrite(this.pstream, this.frame_count, 1, data, (int)this.imageSize, 0x00000010 /*AVIIF_KEYFRAME*/, 0, 0);
            if ( hr != 0 )
            {
                throw new ZenrarioException("AVIStreamWrite returns {0}", hr);
            }
            this.frame_count++;
        }
        #endregion
	}

    class AviWriterYV12 : AviWriter
    {
        uint fccHandlerYV12 = 842094169 /* mmioFOURCC ('Y', 'V', '1', '2')*/;
        public AviWriterYV12(string fileName, decimal frameRate, int width, int height)
        {
            // A full luma plane plus two quarter-size chroma planes; for example, 720x576 gives
            // 414720 * 3 / 2 = 622080 bytes.
            this.imageSize = (uint)( width * height * 3 / 2 );
            // A stride of 0 is only possible because flipImage is false, so AddFrame never divides
            // by strideSize for this format.
            this.strideSize = 0;
            this.flipImage = false;

            this.InitializeStream(fileName);

            uint dwScale = 1;
            // A fractional rate is stored as rate*1001/1001. For example, 29.97 gives dwRate 30000
            // (rounded), which is 30000/1001 frames per second.
            if ( frameRate - (int)frameRate != 0 )
                dwScale = 1001;

            AVISTREAMINFO strhdr = new AVISTREAMINFO();
            strhdr.fccType = fccType;
            strhdr.fccHandler = this.fccHandlerYV12;
            strhdr.dwScale = dwScale;
            // For whole rates dwScale stays 1, so 25 frames per second gives dwRate 25 over
            // dwScale 1.
            strhdr.dwRate = (uint)Math.Round( frameRate * dwScale );
            strhdr.dwSuggestedBufferSize = this.imageSize;
            strhdr.dwQuality = 10000;
            strhdr.rect_bottom = (uint)height;
            strhdr.rect_right = (uint)width;
            strhdr.szName = new byte[64];

            this.WriteStreamInfo(ref strhdr);

            BITMAPINFOHEADER bi = new BITMAPINFOHEADER();
            bi.biSize = (uint)Marshal.SizeOf(typeof(BITMAPINFOHEADER));
            bi.biWidth = width;
            bi.biHeight = height;
            bi.biPlanes = 1;
            bi.biBitCount = 12; // always 12 For yv12
            bi.biSizeImage = this.imageSize;
            // For YV12 the format FourCC doubles as the compression code, matching fccHandler
            // above.
            bi.biCompression = this.fccHandlerYV12;

            this.WritePictureFormat(ref bi);
        }
    }

    class AviWriterRGB24 : AviWriter
    {
        uint fccHandlerRGB = 541215044 /*mmioFOURCC ('D', 'I', 'B', ' ')*/;
        public AviWriterRGB24(string fileName, decimal frameRate, int width, int height)
        {
            this.imageSize = (uint)( width * height * 3);
            // Each row is width * 3 bytes with no extra padding added.
            this.strideSize = (uint)(width * 3);
            // Frames are flipped because an uncompressed DIB with a positive biHeight stores its
            // bottom row first.
            this.flipImage = true;

            this.InitializeStream(fileName);

            uint dwScale = 1;
            if ( frameRate - (int)frameRate != 0 )
                dwScale = 1001;

            AVISTREAMINFO strhdr = new AVISTREAMINFO();
            strhdr.fccType = fccType;
            strhdr.fccHandler = this.fccHandlerRGB;
            strhdr.dwScale = dwScale;
            strhdr.dwRate = (uint)Math.Round( frameRate * dwScale );
            strhdr.dwSuggestedBufferSize = this.imageSize;
            strhdr.dwQuality = 10000;
            strhdr.rect_bottom = (uint)height;
            strhdr.rect_right = (uint)width;
            strhdr.szName = new byte[64];

            this.WriteStreamInfo(ref strhdr);

            BITMAPINFOHEADER bi = new BITMAPINFOHEADER();
            bi.biSize = (uint)Marshal.SizeOf(typeof(BITMAPINFOHEADER));
            bi.biWidth = width;
            bi.biHeight = height;
            bi.biPlanes = 1;
            bi.biBitCount = 24;
            bi.biSizeImage = this.imageSize;
            bi.biCompression = 0; //BI_RGB in windows sdk

            this.WritePictureFormat(ref bi);
        }
    }
}
