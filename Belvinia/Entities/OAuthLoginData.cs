using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// A login through a sign-in provider; auto_create_account creates an account for a user not
	/// linked yet.
	/// </summary>
	[Serializable]
	public class OAuthLoginData : DictionaryBasedEntity
	{
		public string access_token
		{
			get
			{
				return getValueOrDefault<string>("access_token");
			}
			set
			{
				setValue("access_token", value);
			}
		}

		public bool auto_create_account
		{
			get
			{
				return getValueOrDefault<bool>("auto_create_account");
			}
			set
			{
				setValue("auto_create_account", value);
			}
		}

		public string user_id
		{
			get
			{
				return getValueOrDefault<string>("user_id");
			}
			set
			{
				setValue("user_id", value);
			}
		}

		public string provider_name
		{
			get
			{
				return getValueOrDefault<string>("provider_name");
			}
			set
			{
				setValue("provider_name", value);
			}
		}
	}
}
