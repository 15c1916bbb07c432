using System.Collections.Generic;

namespace Belvinia.Entities
{
	/// <summary>
	/// A resource that can be bought for one of its prices.
	/// </summary>
	public interface ITradeable
	{
		List<Price> Prices { get; }
	}
}
