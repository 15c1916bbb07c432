using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{
	[Serializable]
	public class CustomResource : Resource
	{
		/// <summary>
		/// Creates a new instance of the <see cref="Belvinia.Entities.CustomResource" /> class with default values.
		/// </summary>
		public CustomResource() : base()
		{

		}

		/// <summary>
		/// Gets or sets the content parameter.
		/// </summary>
		/// <value>The content.</value>
		public object content
		{
			get
			{
				// Returns the raw stored value without conversion, so content can be any shape the
				// record holds.
				if (this.dataRepresentation.ContainsKey("content"))
				{
					return this.dataRepresentation["content"];
				}
				return null;
			}
			set
			{
				this.setValue("content", value);
			}
		}

		/// <summary>
		/// Gets or sets the mimetype parameter.
		/// Optional parameter, which stores the mimetype of a stored item.
		/// </summary>
		/// <value>The mimetype.</value>
		public string mimetype
		{
			get
			{
				return this.getValueOrDefault<string>("mimetype");
			}
			set
			{
				this.setValue("mimetype", value);
			}
		}

		/// <summary>
		/// Gets or sets the path parameter.
		/// Optional parameter, which stores the path of a stored item.
		/// </summary>
		/// <value>The path.</value>
		public string path
		{
			get
			{
				return this.getValueOrDefault<string>("path");
			}
			set
			{
				this.setValue("path", value);
			}
		}

        [JsonIgnore]
		public override string TypeInFilter
		{
			// The filter type follows whatever resource_type the record carries, so it is null
			// while resource_type is unset.
			get
			{
				// Well, in the documentation of the filters, it says, that we could take here the resource_type but also all resources
				return this.resource_type;
			}
		}

        public override Dictionary<string, object> ToDictionary(bool skipNulls)
        {
			Dictionary<string, object> res = base.ToDictionary(skipNulls);
			AddValueToDictionary("content", content, skipNulls, ref res);
			AddValueToDictionary("mimetype", mimetype, skipNulls, ref res);
			AddValueToDictionary("path", path, skipNulls, ref res);

			return res;
        }
    }
}
