/*
 * Error type "/internal-error"; the two-argument constructor, which ExceptionFactory uses, fixes
 * status at 500, while the longer one takes any status.
 */
namespace Belvinia
{
	public class InternalServerError : BaseException
	{
		public InternalServerError(string title, string details)
			: this(title, details, 500)
		{
		}

		public InternalServerError(string title, string details = null, uint status = 500, string error = null, string message = null)
			: base(ExceptionFactory.INTERNAL, status, title, details, error, message)
		{
		}
	}
}
