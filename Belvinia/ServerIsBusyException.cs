/*
 * Error type "/busy-error" with status 503; BaseException also returns it when an error body fails
 * to parse with status 502.
 */
namespace Belvinia
{
	public class ServerIsBusyException : BaseException
	{
		public const uint STATUS = 503;

		public ServerIsBusyException(string title, string details = null)
			: base(ExceptionFactory.BUSY, STATUS, title, details)
		{
		}
	}
}
