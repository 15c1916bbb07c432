/*
 * Plain Exception with the usual three constructors; ExceptionFactory never produces it, because
 * it does not derive from BaseException.
 */
using System;

namespace Belvinia
{
	public class ServerUnreachableException : Exception
	{
		public ServerUnreachableException()
		{
		}

		public ServerUnreachableException(string message)
			: base(message)
		{
		}

		public ServerUnreachableException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
