/*
 * Plain Exception with the three usual constructors; it is outside BaseException, so it carries no
 * type or status.
 */
using System;

namespace Belvinia
{
	public class ProtocolBrokenException : Exception
	{
		public ProtocolBrokenException()
		{
		}

		public ProtocolBrokenException(string message)
			: base(message)
		{
		}

		public ProtocolBrokenException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
