using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{
    /// <summary>
    /// An IAP package resource is a label for an in-apps package that can be purchased by customers. It contains the info what items a customer gets when buying such a thing. We support Google Play and Apple AppStore (short playstore and appstore) to an users phone.
    /// </summary>
    [Serializable]
    public class IAPPackage : Resource, IAddedValueContainer
	{
		/// <summary>
		/// Content.
		/// </summary>
		private Content contentInstance;

		public IAPPackage() : base()
		{
		}

		/// <summary>
		/// Gets or sets the content parameter for an IAP package
		/// </summary>
		/// <value>The content.</value>
		public Content content
		{
			// Cached after the first parse and shares its Data with this record; returns null and
			// caches nothing when "content" is missing.
			get
			{
				if (this.contentInstance == null)
				{
					Dictionary<string, object> dict = this.getAsDict("content");
					if (dict == null)
					{
						return null;
					}

					this.contentInstance = new Content();
					this.contentInstance.Data = dict;
				}
				return this.contentInstance;
			}
			set
			{
				this.contentInstance = value;
				if (value == null)
				{
					this.setValue("content", null);
				}
				else
				{
					this.setValue("content", value.Data);
				}
			}
		}

		[JsonIgnore]
		public override string TypeInFilter
		{
			get
			{
				return "IAPPackage";
			}
		}

		/// <summary>
		/// Gets the list of added values.
		/// </summary>
        [JsonIgnore]
		public List<AddedValue> AddedValues
		{
			// Null when there is no content; otherwise the package's added_value list.
			get
			{
				return this.content != null ? this.content.added_value : null;
			}
		}

		/// <summary>
		/// Gets the store defined store ID.
		/// </summary>
		/// <value>The store ID.</value>
        [JsonIgnore]
		public string StoreID
		{
			// Null when there is no content.
			get
			{
				return this.content != null ? this.content.store_id : null;
			}
		}

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
			Dictionary<string, object> res = base.ToDictionary(skipNulls);
			AddValueToDictionary("content", content, skipNulls, ref res);

			return res;
        }

		/// <summary>
		/// The Content class to have easier access to all content details of
        /// an IAP package.
		/// </summary>
		[Serializable]
		public class Content : DictionaryBasedEntity
		{
            public Content() : base()
            {
            }

            private List<AddedValue> av;

			

			/// <summary>
            /// Gets/sets the name of the store. Currently supported: playstore and appstore.
			/// </summary>
			/// <value>The store.</value>
			public string store
			{
				get
				{
					return this.getValueOrDefault<string>("store");
				}
				set
				{
					this.setValue("store", value);
				}
			}

			/// <summary>
			/// Gets/sets the ID of the package in the store. E.g. all "items" of one pack
			/// would be available under the same store_id.
			/// </summary>
			/// <value>The store_id.</value>
			public string store_id
			{
				get
				{
					return this.getValueOrDefault<string>("store_id");
				}
				set
				{
					this.setValue("store_id", value);
				}
			}

            /// <summary>
            /// Gets or sets the list of added values to this IAP package
            /// </summary>
            /// <value>The added value.</value>
			public List<AddedValue> added_value
			{
				// Parsed from "added_value" once and cached; the setter replaces both the cache
				// and the stored value.
				get
				{ 
                    if (this.av == null)
                    {
						this.av = this.convertToList<AddedValue>("added_value", null);
                    }

                    return av;
				}
				set
				{
                    this.av = value;
					this.setValue("added_value", value);
				}
			}
        }
    }
}
