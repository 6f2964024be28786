namespace Zenrario.Algorithms
{
	/// <summary>
	/// Base of the D2V project file writers.
	/// </summary>
	public abstract class d2vBaseWriter
	{
		/// <summary>
		/// The D2V file versions that can be written.
		/// </summary>
		public static readonly string[] SupportedVersion = new string[] { "DVD2AVI 1.76", "DGIndex V7", "DGIndex V13" };
	}
}
