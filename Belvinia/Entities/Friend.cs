/*
 * Relation element whose filter type is fixed at "ProfileFriend"; that property carries
 * JsonIgnore.
 */
namespace Belvinia.Entities
{
	public class Friend : RelationElement
	{
		public Friend()
		{
		}

		[JsonIgnore]
		public override string TypeInFilter
		{
			get { return "ProfileFriend"; }
		}
	}
}
