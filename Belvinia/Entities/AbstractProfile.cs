using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// Base of the profile types that scores and the profiles service hand out.
	/// </summary>
	[Serializable]
	public abstract class AbstractProfile : DictionaryBasedEntity
	{
	}
}
