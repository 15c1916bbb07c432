/*
 * Error type "/invalid-argument" with status 400; ExceptionFactory's status fallback maps every
 * unknown 400 to it.
 */
namespace Belvinia
{
	public class InvalidArgumentException : BaseException
	{
		public const uint STATUS = 400;

		public InvalidArgumentException(string title, string details = null)
			: base(ExceptionFactory.INVALID_ARGUMENT, STATUS, title, details)
		{
		}
	}
}
