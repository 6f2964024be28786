using System.IO;

namespace Zenrario.AVStreams
{
	/// <summary>
	/// Base of all streams: the indexed file and the buffer it is read through.
	/// </summary>
	public abstract class BasicPacketStream
	{
		private static bool abortRequested = false;

		/// <summary>
		/// The indexed file; empty until CreateIndex has run.
		/// </summary>
		protected string usedFile = "";
		protected FileBuffer InputBuffer = null;

		protected BasicPacketStream()
		{
		}

		protected Stream WorkingStream
		{
			get { return InputBuffer; }
		}

		/// <summary>
		/// Opens fileName for reading; a new scan clears an earlier abort request, while a cut, which
		/// may be one step of a longer job, keeps it.
		/// </summary>
		protected void OpenSource(string fileName, bool newScan)
		{
			if (newScan)
				abortRequested = false;
			InputBuffer = new FileBuffer(fileName);
		}

		protected void CloseSource()
		{
			if (InputBuffer != null)
			{
				InputBuffer.Close();
				InputBuffer = null;
			}
		}

		/// <summary>
		/// Set to stop the running loops; it stays set until cleared or a new scan starts.
		/// </summary>
		public static bool AbortRequested
		{
			get { return abortRequested; }
			set { abortRequested = value; }
		}

		/// <summary>
		/// Called once per loop pass: false once an abort was asked for.
		/// </summary>
		public static bool ManageLoop()
		{
			return !abortRequested;
		}

		/// <summary>
		/// Ends an index run: finds the stream's interesting points and completes the progress.
		/// </summary>
		public virtual void CreateIndex(string FileName, IProcessInformation pi)
		{
			ParseForInterestingStreamPoints();
			pi.PercentageComplete = 100;
		}

		protected virtual void ParseForInterestingStreamPoints()
		{
		}

		public abstract string StreamExtension
		{
			get;
		}
	}
}
