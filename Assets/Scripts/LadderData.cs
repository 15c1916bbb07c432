using Belvinia.Entities;

/// <summary>
/// The player's progress in one ladder, kept in the profile under "ladders".
/// </summary>
public class LadderData : DictionaryBasedEntity
{
	public string id
	{
		get
		{
			return getValueOrDefault<string>("id");
		}
		set
		{
			setValue("id", value);
		}
	}

	public int streak
	{
		get
		{
			return getValueOrDefault<int>("streak");
		}
		set
		{
			setValue("streak", value);
		}
	}
}
