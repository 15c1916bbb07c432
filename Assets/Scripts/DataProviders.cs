/// <summary>
/// The game's services: the Belvinia backend and Facebook.
/// </summary>
public class DataProviders : Singleton<DataProviders>
{
	public BelviniaDataProvider<UserData> belvinia = new BelviniaDataProvider<UserData>();
	public FacebookDataProvider facebook = new FacebookDataProvider();

	private void Awake()
	{
		facebook.gameObject = this;
	}
}
