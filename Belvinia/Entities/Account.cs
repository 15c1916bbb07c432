using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// An account that logs in with its e-mail address and password.
	/// </summary>
	[Serializable]
	public class Account : DictionaryBasedEntity
	{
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

		public string fullname
		{
			get
			{
				return getValueOrDefault<string>("fullname");
			}
			set
			{
				setValue("fullname", value);
			}
		}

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
	}
}
