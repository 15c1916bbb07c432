using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// The e-mail address and password of a login.
	/// </summary>
	[Serializable]
	public class LoginData : DictionaryBasedEntity
	{
		public string email_address
		{
			get
			{
				return getValueOrDefault<string>("email_address");
			}
			set
			{
				setValue("email_address", value);
			}
		}

		public string password
		{
			get
			{
				return getValueOrDefault<string>("password");
			}
			set
			{
				setValue("password", value);
			}
		}
	}
}
