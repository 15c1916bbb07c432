using System.Collections.Generic;

namespace Belvinia.Entities
{
	/// <summary>
	/// A resource that grants items when it is bought or claimed.
	/// </summary>
	public interface IAddedValueContainer
	{
		List<AddedValue> AddedValues { get; }
	}
}
