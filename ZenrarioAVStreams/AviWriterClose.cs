using System;

namespace Zenrario.AVStreams
{
	public abstract partial class AviWriter
	{
		/// <summary>
		/// Releases the stream and the file, which completes the AVI, and ends the library once.
		/// </summary>
		public void Close()
		{
			if ( pstream != IntPtr.Zero )
			{
				AVIStreamRelease(pstream);
				pstream = IntPtr.Zero;
			}
			if ( pfile != IntPtr.Zero )
			{
				int hr = AVIFileRelease(pfile);
				pfile = IntPtr.Zero;
				AVIFileExit();
				if ( hr != 0 )
					throw new Zenrario.Common.ZenrarioException("AVIFileRelease returns {0}", hr);
			}
		}
	}
}
