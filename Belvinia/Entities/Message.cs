using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{
	/// <summary>
	/// A message the server addresses to a profile; a reward message carries its items in
	/// properties.
	/// </summary>
	[Serializable]
	public class Message : DictionaryBasedEntity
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

		public string body
		{
			get
			{
				return getValueOrDefault<string>("body");
			}
			set
			{
				setValue("body", value);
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
	}
}
