/// <summary>
/// The data a player keeps in a Belvinia profile: id and name are the profile's, the public
/// fields of a subclass its properties.
/// </summary>
public class BelviniaData
{
	public string id;
	public string name;

	/// <summary>
	/// Called once the fields are filled from the profile.
	/// </summary>
	public virtual void OnLoaded()
	{
	}

	/// <summary>
	/// Called before the fields are written to the profile.
	/// </summary>
	public virtual void OnSaving()
	{
	}
}
