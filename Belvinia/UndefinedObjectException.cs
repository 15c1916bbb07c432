/*
 * Error type "/undefined-object" with fixed status 404, which ExceptionFactory chooses by type or
 * by status.
 */
namespace Belvinia
{
	public class UndefinedObjectException : BaseException
	{
		public const uint STATUS = 404;

		public UndefinedObjectException(string title, string details = null)
			: base(ExceptionFactory.UNDEFINED_OBJECT, STATUS, title, details)
		{
		}
	}
}
