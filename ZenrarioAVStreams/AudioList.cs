namespace Zenrario.AVStreams
{
	/// <summary>
	/// List of AudioHeaders
	/// </summary>
	public class AudioList : System.Collections.ArrayList
	{
		public AudioList()
		{
		}

		/// <summary>
		/// Typed indexer that hides the object indexer of ArrayList. Storing anything other than an
		/// AudioType makes the getter throw.
		/// </summary>
		new public AudioType this[int index]
		{
			get { return (AudioType)base[index]; }
			set { base[index] = value; }
		}

		/// <summary>
		/// Uses the ArrayList binary search with CompareTo on absFrameTime, so the list must be
		/// sorted by time. On a miss it returns the bitwise complement of the insertion index.
		/// </summary>
		public virtual int BinarySearch(decimal time)
			/*sucht das AudioObed mit der am nähesten liegende Zeit time*/
		{
			AudioType tempAudio = new AudioType();
			tempAudio.absFrameTime = time;
			return BinarySearch(tempAudio);
		}
	}
}
