/*
 * Represents a state record: id, ordinal, creation time, properties and parameters dictionaries,
 * owning profile id, name and state machine id. Each property reads and writes its own key in the
 * entity's data, and ToDictionary copies all eight entries out.
 */
using System.Collections.Generic;
using System;

namespace Belvinia.Entities
{
	[Serializable]
	public class State : DictionaryBasedEntity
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
		/// <summary>
		/// ord and created are nullable types, so unlike a plain uint or DateTime they can carry
		/// null as well as a value.
		/// </summary>
		public uint? ord
		{
			get 
			{ 
				return getValueOrDefault<uint?>("ord"); 
			}
			set
			{
				setValue("ord", value);
			}
		}
		public DateTime? created
		{
		    get 
			{ 
				return getValueOrDefault<DateTime?>("created"); 
			}
		    set
			{
				setValue("created", value);
			}
		}

		public Dictionary<string, object> properties
		{
		    get 
			{ 
				// Both dictionaries are read through getAsDict on each access, with no cached
				// copy.
				return getAsDict("properties");
			}
		    set
			{
				setValue("properties", value);
			}
		}
		public Dictionary<string, object> parameters
		{
		    get 
			{ 
				return getAsDict("parameters");
			}
		    set
			{
				setValue("parameters", value);
			}
		}

		public string profile_id
		{
		    get 
			{ 
				return getValueOrDefault<string>("profile_id"); 
			}
		    set
			{
				setValue("profile_id", value);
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

		public string state_machine_id
		{
		    get 
			{ 
				return getValueOrDefault<string>("state_machine_id"); 
			}
		    set
			{
				setValue("state_machine_id", value);
			}
		}

		public State()
		{
		}

		/// <summary>
		/// Unlike Session, this output includes the properties dictionary, along with parameters
		/// and the other six fields.
		/// </summary>
		public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
		{
			var dict = new Dictionary<string, object>();
			AddValueToDictionary("id", id, skipNulls, ref dict);
			AddValueToDictionary("ord", ord, skipNulls, ref dict);
			AddValueToDictionary("created", created, skipNulls, ref dict);
			AddValueToDictionary("parameters", parameters, skipNulls, ref dict);
			AddValueToDictionary("properties", properties, skipNulls, ref dict);
			AddValueToDictionary("profile_id", profile_id, skipNulls, ref dict);
			AddValueToDictionary("name", name, skipNulls, ref dict);
			AddValueToDictionary("state_machine_id", state_machine_id, skipNulls, ref dict);
			return dict;
		}
	}

}
