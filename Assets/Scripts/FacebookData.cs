using UnityEngine;

/// <summary>
/// A Facebook user's profile: id, name, gender and picture.
/// </summary>
public class FacebookData
{
	public string id;
	public string name;
	public bool isMale;
	public Sprite sprite;
}
