/*
 * Checks that a string argument holds at least one character.
 */
namespace Belvinia
{
	public static class ValidatorTools
	{
		public static bool StringArgumentIsNotNullOrEmpty(string argument)
		{
			// Whitespace-only strings such as " " still pass.
			return !string.IsNullOrEmpty(argument);
		}
	}
}
