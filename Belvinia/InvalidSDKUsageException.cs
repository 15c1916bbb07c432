/*
 * Plain Exception with the three usual constructors; it is not a BaseException, so it has no type
 * or status.
 */
namespace Belvinia
{
	using System;

	public class InvalidSDKUsageException : Exception
	{
		public InvalidSDKUsageException()
		{
		}

		public InvalidSDKUsageException(string message)
			: base(message)
		{
		}

		public InvalidSDKUsageException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
