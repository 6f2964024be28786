/*
 * Holds the frame range of a cut, with -1 at both ends until it is set. The audio variant adds
 * padding frame counts for each side and decimal start and end delays. All members are plain
 * stored values with no checks.
 */
namespace Zenrario.AVStreams
{
	public abstract class CutInfo
    {
		/// <summary>
		/// -1 means the frame has not been set.
		/// </summary>
		private int startFrame=-1;
		private int endFrame=-1;
		
		protected CutInfo()
		{
		}

		public int StartFrame
		{
			get{return startFrame;}
			set{startFrame=value;}
		}
		
		public int EndFrame
		{
			get{return endFrame;}
			set{endFrame=value;}
		}
    }

	public class AudioCutInfo : CutInfo
	{
		private int leftPaddingFrames;
		private int rightPaddingFrames;
		private decimal startDelay;
		private decimal endDelay;

		public AudioCutInfo()
		{
		}

		public int LeftPaddingFrames
		{
			get{return leftPaddingFrames;}
			set{leftPaddingFrames=value;}
		}

		public int RightPaddingFrames
		{
			get{return rightPaddingFrames;}
			set{rightPaddingFrames=value;}
		}

		public decimal StartDelay
		{
			get{return startDelay;}
			set{startDelay=value;}
		}

		public decimal EndDelay
		{
			get{return endDelay;}
			set{endDelay=value;}
		}	
		
	}
}
