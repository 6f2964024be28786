using System;

namespace Zenrario.Common
{
	/// <summary>
	/// An error of the stream library, with its message given as a format and its arguments.
	/// </summary>
	public class ZenrarioException : Exception
	{
		public ZenrarioException(string format, params object[] args)
			: base(string.Format(format, args))
		{
		}
	}
}
