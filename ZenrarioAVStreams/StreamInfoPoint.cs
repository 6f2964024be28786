/*
 * Holds a text and an array of parameter objects, both set once in the constructor and exposed
 * through read-only properties.
 */
namespace Zenrario.AVStreams
{
	/// <summary>
	/// Zusammenfassung für StreamInfoPoint.
	/// </summary>
	public class StreamInfoPoint
	{
		private string text;
		private object[] parameter;

		public StreamInfoPoint(string text, object[] parameter)
		{
			this.text = text;
			this.parameter = parameter;
		}

		public string Text
		{
			get { return this.text; }
		}
		public object[] Parameter
		{
			get { return this.parameter; }
		}
	}
}
