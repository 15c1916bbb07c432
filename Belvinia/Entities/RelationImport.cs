using System;
using System.Collections.Generic;


namespace Belvinia.Entities
{
    /// <summary>
    /// RelationImport is a structure that offers an easy access to
    /// relation resources (GET). It does not contain any id references.
    /// </summary>
	public class RelationImport : DictionaryBasedEntity
	{
		/// <summary>
		/// The properties instance.
		/// </summary>
		private List<Dictionary<string, object> > propertiesInstance;

		public RelationImport(): base()
		{
			
		}

		/// <summary>
        /// Gets or sets the relation_id.
		/// </summary>
		/// <value>The relation_id.</value>
		public string relation_id
		{
			get
			{
				return this.getValueOrDefault<string>("relation_id");
			}
			set
			{
				this.setValue("relation_id", value);
			}
		}

		/// <summary>
		/// Gets or sets the relation element ids.
		/// </summary>
		/// <value>The element_ids.</value>
		public string[] element_ids
		{
			get
			{
				return this.getValueOrDefault<string[]>("element_ids");
			}
			set
			{
				this.setValue("element_ids", value);
			}
		}

		/// <summary>
		/// Gets or sets the type of the relation. Can be e.g.: "Achievement.Progress", "Transaction.IAP", etc.
		/// </summary>
		/// <value>The type of the relation.</value>
		public string relation_type
		{
			get
			{
				return this.getValueOrDefault<string>("relation_type");
			}
			set
			{
				this.setValue("relation_type", value);
			}
		}

		/// <summary>
		/// Gets or sets the properties of subdictionaries
		/// </summary>
		/// <value>The properties.</value>
		public List<Dictionary<string, object> > properties
		{
			// Keeps only list entries that are dictionaries, so stray values are dropped silently.
			// Returns null, with nothing cached, when "properties" is missing or is not a
			// List<object>.
			get
			{
				if (this.propertiesInstance == null)
				{
					if (!this.dataRepresentation.ContainsKey("properties"))
					{
						return null;
					}
					List<object> list = this.dataRepresentation["properties"] as List<object>;

					if (list == null)
					{
						return null;
					}

					this.propertiesInstance = new List<Dictionary<string, object>>();
					for (int i = 0; i < list.Count; i++)
					{
						// The "as" cast skips entries of any other type without throwing.
						Dictionary<string, object> dict = list[i] as Dictionary<string, object>;
						if (dict != null)
						{
							this.propertiesInstance.Add(dict);
						}
					}
						
				} 

				return this.propertiesInstance;
			}
			set
			{
				this.propertiesInstance = value;
				this.setValue("properties", value);
			}
		}

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
			var res = new Dictionary<string, object>();
			AddValueToDictionary("relation_id", relation_id, skipNulls, ref res);
			AddValueToDictionary("element_ids", element_ids, skipNulls, ref res);
			AddValueToDictionary("relation_type", relation_type, skipNulls, ref res);
			AddValueToDictionary("properties", properties, skipNulls, ref res);

            return res;
        }
    }
}
