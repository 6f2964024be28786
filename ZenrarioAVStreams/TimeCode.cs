namespace Zenrario.AVStreams
{
	/// <summary>
	/// The time code of a GOP header.
	/// </summary>
	public class TimeCode
	{
		public bool drop_frame_flag;
		public short hours;
		public short minutes;
		public bool marker_bit;
		public short seconds;
		public short pictures;
	}
}
