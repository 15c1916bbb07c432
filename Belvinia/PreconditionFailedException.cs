/*
 * Error type "/precondition-failed" with fixed status 412, which ExceptionFactory chooses by type
 * or by status.
 */
namespace Belvinia
{
	public class PreconditionFailedException : BaseException
	{
		public const uint STATUS = 412;

		public PreconditionFailedException(string title, string details = null)
			: base(ExceptionFactory.PRECONDITION_FAILED, STATUS, title, details)
		{
		}
	}
}
