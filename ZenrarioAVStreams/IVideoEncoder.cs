namespace Zenrario.AVStreams
{
	/// <summary>
	/// Combines many pictures to one stream
	/// </summary>
	public interface IVideoEncoder
	{
		/// <summary>
		/// Adds frames startFrame to endFrame of the given stream, reporting progress through pi.
		/// </summary>
		void AddFrames(BasicVideoStream bas, int startFrame, int endFrame, IProcessInformation pi);

		string Encode();
		bool HasFrames
		{
			get;
		}

		/// <summary>
		/// Tells whether the frame at startFrame can be added to this encoder.
		/// </summary>
		bool CanAddFrame(BasicVideoStream bas, int startFrame);

	}

}
