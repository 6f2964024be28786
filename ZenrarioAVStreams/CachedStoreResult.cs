using System;

namespace Zenrario.AVStreams
{
	/// <summary>
	/// Whether and where cached information for a stream is known.
	/// </summary>
	internal enum CachedStoreResult
	{
		// kann nicht gecache werden
		none,
		// ist im Index bekannt
		info,
		// ist in der IDD bekannt
		idd
	}
}
