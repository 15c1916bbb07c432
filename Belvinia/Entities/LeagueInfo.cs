using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// The league a profile plays in: the league's name and the days left in the season.
	/// </summary>
	[Serializable]
	public class LeagueInfo : DictionaryBasedEntity
	{
	}
}
