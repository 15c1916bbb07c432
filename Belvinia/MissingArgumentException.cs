/*
 * Error type "/missing-argument" with status 400; ExceptionFactory builds it only through the type
 * lookup, because status 400 maps to InvalidArgumentException.
 */
namespace Belvinia
{
	public class MissingArgumentException : BaseException
	{
		public const uint STATUS = 400;

		public MissingArgumentException(string title, string details = null)
			: base(ExceptionFactory.MISSING_ARGUMENT, STATUS, title, details)
		{
		}
	}
}
