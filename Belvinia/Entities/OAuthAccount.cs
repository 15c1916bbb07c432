using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// A link between an account and a sign-in provider's user (provider_name, user_id).
	/// </summary>
	[Serializable]
	public class OAuthAccount : DictionaryBasedEntity
	{
	}
}
