namespace Zenrario.AVStreams
{
	/// <summary>
	/// Summary description for AudioMode.
	/// </summary>
	public enum AudioMode
	{
		Mpeg,
		AC3,
		PCM,
		DTS16,
		DTS14,
		Unkown
	}
}
