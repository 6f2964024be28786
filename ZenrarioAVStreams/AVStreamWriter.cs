using System.IO;

namespace Zenrario.AVStreams
{
	/// <summary>
	/// Writes a stream file; PI receives the progress of the work that writes to it.
	/// </summary>
	public class AVStreamWriter : BinaryWriter
	{
		private IProcessInformation pi;
		private bool isOpen = true;

		public AVStreamWriter(string filename)
			: base(new FileStream(filename, FileMode.Create, FileAccess.ReadWrite))
		{
		}

		public IProcessInformation PI
		{
			get { return pi; }
			set { pi = value; }
		}

		public bool IsOpen
		{
			get { return isOpen; }
		}

		public long Position
		{
			get { return BaseStream.Position; }
		}

		public override void Close()
		{
			isOpen = false;
			base.Close();
		}
	}
}
