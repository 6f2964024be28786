/*
 * Pairs stop and restart objects with a copy range, initially null and -1.
 */
namespace Zenrario.AVStreams
{
	internal class BreakObject
	{
		public Mpeg12Object stopObject = null;
		public Mpeg12Object restartObject = null;
		public int copyStart = -1;
		public int copyStopp = -1;	

	}
}
