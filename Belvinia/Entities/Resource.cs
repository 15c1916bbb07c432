using System;
using System.Collections.Generic;


namespace Belvinia.Entities
{
	/// <summary>
    /// Resource is the base class for all resource entities, like Items, IAPPackages, Achievements, etc.
	/// </summary>
	[Serializable]
	public abstract class Resource : DictionaryBasedEntity
	{
		/// <summary>
		/// Gets the type name used in relation filters.
		/// </summary>
		[JsonIgnore]
		public abstract string TypeInFilter
		{
			// Each subclass gives the type name used when filtering relations by this resource.
			get;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="Belvinia.Entities.Resource" /> class with default values.
		/// </summary>
		protected Resource() : base()
		{
		}

		/// <summary>
		/// Gets or sets the id parameter.
		/// </summary>
		/// <value>The id.</value>
		public string id
		{
			get
			{
				return this.getValueOrDefault<string>("id");
			}
			set
			{
				this.setValue("id", value);
			}
		}

		/// <summary>
        /// Gets or sets the is_public parameter.
		/// </summary>
		/// <value><c>true</c> if is public; otherwise, <c>false</c>.</value>
		public bool? is_public
		{
			get
			{
				return this.getValueOrDefault<bool?>("is_public");
			}
			set
			{
				this.setValue("is_public", value);
			}
		}

		/// <summary>
		/// Gets or sets the description parameter.
		/// </summary>
		/// <value>The description.</value>
		public string description
		{
			get
			{
				return this.getValueOrDefault<string>("description");
			}
			set
			{
				this.setValue("description", value);
			}
		}

		/// <summary>
		/// Gets or sets the label parameter.
		/// </summary>
		/// <value>The label.</value>
		public string label
		{
			get
			{
				return this.getValueOrDefault<string>("label");
			}
			set
			{
				this.setValue("label", value);
			}
		}

		/// <summary>
		/// Gets or sets the  creation_time parameter.
		/// </summary>
		/// <value>The creation_time.</value>
		public DateTime? creation_time
		{
			get
			{
				return this.getValueOrDefault<DateTime?>("creation_time");
			}
			set
			{
				this.setValue("creation_time", value);
			}
		}

		/// <summary>
		/// Gets or sets the  update_time parameter.
		/// </summary>
		/// <value>The  update_time.</value>
		public DateTime? update_time
		{
			get
			{
				return this.getValueOrDefault<DateTime?>("update_time");
			}
			set
			{
				this.setValue("update_time", value);
			}
		}

		/// <summary>
		/// Gets or sets the created_by parameter.
		/// </summary>
		/// <value>The created_by.</value>
		public string created_by
		{
			get
			{
				return this.getValueOrDefault<string>("created_by");
			}
			set
			{
				this.setValue("created_by", value);
			}
		}

		/// <summary>
		/// Gets or sets the application_id parameter.
		/// </summary>
		/// <value>The application_id.</value>
		public string application_id
		{
			get
			{
				return this.getValueOrDefault<string>("application_id");
			}
			set
			{
				this.setValue("application_id", value);
			}
		}

		/// <summary>
		/// Gets or sets the resource_type parameter.
		/// </summary>
		/// <value>The resource_type.</value>
		public string resource_type
		{
			get
			{
				return this.getValueOrDefault<string>("resource_type");
			}
			set
			{
				this.setValue("resource_type", value);
			}
		}

		/// <summary>
		/// Gets or sets the properties parameter.
		/// </summary>
		/// <value>The properties.</value>
		public Dictionary<string, object> properties
		{
			// Read fresh from the record on every access, with no cache.
			get
			{
				return this.getAsDict("properties");
			}
			set
			{
				this.setValue("properties", value);
			}
		}

		/// <summary>
		/// Gets or sets the version number.
		/// </summary>
		/// <value>The version number.</value>
		public int version
		{
			// Reads 0 when "version" is missing.
			get
			{
				return this.getValueOrDefault<int>("version");
			}
			set
			{
				this.setValue("version", value);
			}
		}


        /// This property returns the version of a resource (e.g. User) defined in the P31 Servers. Be aware: 
        /// The meaning of this value changed with API 2.5.7, when there was
		/// introduced an sqlversion column to the underlying SQL structures. With this version, the version value will
		/// not be incremented anymore by a PUT, since the content of the resource didn't change. This means, that it
		/// won't get bundled with resources that got updated during a sync. The servers solution is an additional
		/// version hash, that gets incremented every time the value inside the resource changes. To cope with both
		/// methods of updating resources, this property decides, whether the backend supports the sql version.
		/// Furthermore the data fallback is removed and only the data->version holds the version value, if the
		/// backend version is <= 2.5.6. 
		/// 
		///
		/// @return The servers opinion of this resources version. 
		[JsonIgnore]
		public int Version
		{
			// Servers at API 2.5.7 or above give the top-level version. Older ones keep it in
			// properties["version"], and 0 is returned when that entry is missing. Convert.ToInt32
			// accepts numeric or string values there, e.g. "3" gives 3.
			get
			{
                // this is to check if the sql_version is supported by the server
				if (VersionUtils.ServerSupportVersion(Settings.APIVersion,"2.5.7"))
				{
					// data.version was never supposed to hold the real version of the resource. It was for userdata
					// version management, but got filled wit 0 by java. 
					return this.version;
				} else
				{
					// Here we are on an API version value <= 2.5.6. since there data.version was used, we have to cope
					// with the differences in the handling. 
					// 
					// fallback where the properties are not set, the server %-) 0 has to be returned by the properties
					// class.
					return (this.properties != null) && this.properties.ContainsKey("version") ?
						Convert.ToInt32(this.properties["version"]) : 0;
				} 
			}
		}

        /// <summary>
        /// Builds a fresh dictionary from the common resource fields; subclasses add their own keys
        /// to it.
        /// </summary>
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
			var res = new Dictionary<string, object>();
			AddValueToDictionary("id", id, skipNulls, ref res);
			AddValueToDictionary("is_public", is_public, skipNulls, ref res);
			AddValueToDictionary("description", description, skipNulls, ref res);
			AddValueToDictionary("label", label, skipNulls, ref res);
			AddValueToDictionary("creation_time", creation_time, skipNulls, ref res);
			AddValueToDictionary("update_time", update_time, skipNulls, ref res);
			AddValueToDictionary("created_by", created_by, skipNulls, ref res);
			AddValueToDictionary("application_id", application_id, skipNulls, ref res);
			AddValueToDictionary("resource_type", resource_type, skipNulls, ref res);
			// version is an int, so it is always written, as 0 when missing, even with skipNulls
			// set.
			AddValueToDictionary("version", version, skipNulls, ref res);
			AddValueToDictionary("properties", properties, skipNulls, ref res);

			return res;
        }
    }
}
