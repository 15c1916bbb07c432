/*
 * Error type "/illegal-access" with fixed status 403, which ExceptionFactory chooses by type or by
 * status.
 */
namespace Belvinia
{
	public class IllegalAccessException : BaseException
	{
		public const uint STATUS = 403;

		public IllegalAccessException(string title, string details = null)
			: base(ExceptionFactory.ILLEGAL_ACCESS, STATUS, title, details)
		{
		}
	}
}
