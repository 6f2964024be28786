/*
 * Abstract video packet stream that exposes indexed pictures and a frame rate; subclasses fill fps
 * and may override bitrate recalculation.
 */
namespace Zenrario.AVStreams
{
	public abstract class BasicVideoStream : BasicPacketStream
	{
		protected decimal fps;

		protected BasicVideoStream()
		{
		}

		public abstract int PicturesCount {get;}

		public abstract Picture GetPicture(int index);
		
		public decimal FramesPerSecond 
		{
			get{return fps;}
		}
		
		public virtual void RecalcBitrate()
		{
		}

	}
}
