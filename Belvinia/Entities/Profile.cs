using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{
	/// <summary>
	/// A player's profile; the game keeps its own data in properties.
	/// </summary>
	[Serializable]
	public class Profile : AbstractProfile
	{
		public Profile()
		{
		}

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

		public string name
		{
			get
			{
				return getValueOrDefault<string>("name");
			}
			set
			{
				setValue("name", value);
			}
		}

		public Dictionary<string, object> properties
		{
			get
			{
				return getAsDict("properties");
			}
			set
			{
				setValue("properties", value);
			}
		}

		/// <summary>
		/// Creates the properties when they are missing.
		/// </summary>
		public void SetKeyValueProperty(string key, object value)
		{
			if (properties == null)
			{
				properties = new Dictionary<string, object>();
			}
			properties[key] = value;
		}
	}
}
