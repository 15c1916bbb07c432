/*
 * Plain Exception for JSON text that cannot be parsed; JSONConverter.ToObject wraps the parser's
 * error in it.
 */
using System;

namespace Belvinia
{
	public class JSONDeserializationException : Exception
	{
		public JSONDeserializationException()
		{
		}

		public JSONDeserializationException(string message)
			: base(message)
		{
		}

		public JSONDeserializationException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
