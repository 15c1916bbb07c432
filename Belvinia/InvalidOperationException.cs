/*
 * Error type "/invalid-operation" with fixed status 405, which ExceptionFactory chooses by type or
 * by status.
 */
namespace Belvinia
{
	public class InvalidOperationException : BaseException
	{
		public const uint STATUS = 405;

		public InvalidOperationException(string title, string details = null)
			: base(ExceptionFactory.INVALID_OPERATION, STATUS, title, details)
		{
		}
	}
}
