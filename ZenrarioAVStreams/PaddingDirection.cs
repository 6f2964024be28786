namespace Zenrario.AVStreams
{
	/// <summary>
	/// The side of a cut that padding frames are written to.
	/// </summary>
	public enum PaddingDirection
	{
		Left,
		Right
	}
}
