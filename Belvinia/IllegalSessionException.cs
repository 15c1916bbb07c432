/*
 * Keeps its base's 403 status but swaps Type for the session path once the base constructor has
 * run.
 */
namespace Belvinia
{
	public class IllegalSessionException : IllegalAccessException
	{
		public IllegalSessionException(string title, string details = null)
			: base(title, details)
		{
			Type = ExceptionFactory.ILLEGAL_SESSION;
		}
	}
}
