/// <summary>
/// The Facebook user id and access token of the current Facebook session.
/// </summary>
public class FacebookCredentials
{
	public string id;
	public string token;
}
