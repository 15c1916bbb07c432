using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// A discount of a promotion package, kept as the server sent it.
	/// </summary>
	[Serializable]
	public class Discount : DictionaryBasedEntity
	{
	}
}
