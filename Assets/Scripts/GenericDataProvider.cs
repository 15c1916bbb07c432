using System;

/// <summary>
/// A service that signs the player in and keeps the player's data.
/// </summary>
public abstract class GenericDataProvider<T>
{
	public bool isLoggedIn { get; protected set; }

	public abstract void Login(string name, string password, Action callback, Action<Exception> error);

	public abstract void Logout(Action callback);

	public abstract void GetData(Action<T> callback, Action<Exception> error);

	/// <summary>
	/// A provider that cannot keep data reports so through error.
	/// </summary>
	public virtual void SaveData(T data, Action callback, Action<Exception> error)
	{
		error(new NotSupportedException(GetType().Name + " does not save data"));
	}
}
