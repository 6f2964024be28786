namespace Zenrario.AVStreams
{
	/// <summary>
	/// Picture coding types as picture_coding_type gives them.
	/// </summary>
	public enum FrameType
	{
		I = 1,
		P = 2,
		B = 3
	}
}
