using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Belvinia.Entities
{
    /// <summary>
    /// An Inventory is a relation resource object that describes what Items a Player has in his possession.
    /// </summary>
	[Serializable]
	public class Inventory : RelationElement
	{
        /// <summary>
        /// Properties.
        /// </summary>
        private PropertyCollection propertiesInstance;

        public Inventory() : base()
		{

		}

		/// <summary>
		/// Builds a record whose properties and items already exist, so Items can be filled at
		/// once.
		/// </summary>
		public static Inventory CreateEmpty()
		{
			return new Inventory()
			{
				properties = new PropertyCollection() {
					items = new ItemsCollection()
				}
			};
		}

		[JsonIgnore]
		public override string TypeInFilter
		{
			get
			{
				return "Inventory";
			}
		}
        public PropertyCollection properties
        {
            get
            {
                if (this.propertiesInstance == null)
                {
                    Dictionary<string, object> dict = this.getAsDict("properties");

                    if (dict == null)
                    {
                        return null;
                    }

                    this.propertiesInstance = new PropertyCollection();
                    this.propertiesInstance.Data = dict;
                }
                return this.propertiesInstance;
            }
            set
            {
                this.propertiesInstance = value;
                if (value == null)
                {
                    this.setValue("properties", null);
                }
                else
                {
                    this.setValue("properties", value.Data);
                }
            }
        }

		/// <summary>
        /// Gets a kind of shortcut to the Properties->Items Dict
		/// </summary>
       [JsonIgnore]
		public ItemsCollection Items
		{
			// Shortcut to properties.items; the setter creates properties first when they are
			// missing.
			get
			{
				return this.properties != null ? this.properties.items : null;
			}
			set
			{
				if (this.properties == null)
				{
					this.properties = new PropertyCollection();
				}
				this.properties.items = value;
			}
		}

        /// <summary>
        /// The nested dictionary is always built with skipNulls false, while skipNulls still decides
        /// whether the outer "properties" entry is written, also when properties is null.
        /// </summary>
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
			var res = base.ToDictionary(skipNulls);
			AddValueToDictionary("properties", properties?.ToDictionary(false), skipNulls, ref res);

			return res;
        }

        /// <summary>
        /// Properties is a subdictionary holding the items relation dictionary.
        /// </summary>
        [Serializable]
        public class PropertyCollection : DictionaryBasedEntity
        {
            /// <summary>
            /// Items.
            /// </summary>
            private ItemsCollection itemsInstance;

            public PropertyCollection() : base()
            {

            }

            /// <summary>
            /// Gets or sets the items.
            /// </summary>
            /// <value>The items.</value>
            public ItemsCollection items
            {
                // Reading writes the parsed collection back under "items", so later serialisation
                // uses the typed collection. If "items" is missing, FromDict gives null; nothing
                // is cached and null is stored.
                get
                {
                    if (this.itemsInstance == null)
                    {
                        this.itemsInstance = ItemsCollection.FromDict(this.getAsDict("items"));
						this.setValue("items", this.itemsInstance);
                    }
                    return this.itemsInstance;
                }
                set
                {
                    this.itemsInstance = value;
                    this.setValue("items", value);
                }
            }

            public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
            {
				var res = new Dictionary<string, object>();
				AddValueToDictionary("items", this.items, skipNulls, ref res);

				return res;
            }
        }

        /// <summary>
        /// The ItemsCollection is an Itemid:amount Dictionary
        /// </summary>
        [Serializable]
        public class ItemsCollection : Dictionary<string, UInt32>
        {
            public ItemsCollection() : base()
            {
            }

			/// <summary>
			/// Needed for binary deserialisation of a Dictionary subclass.
			/// </summary>
			public ItemsCollection(SerializationInfo info, StreamingContext context) : base(info, context) {}

			/// <summary>
			/// Returns null for null input. Entries whose value cannot be cast or converted to UInt32
			/// (negative, non-numeric) are logged and left out.
			/// </summary>
			public static ItemsCollection FromDict(IDictionary<string, object> d)
			{
				if (d == null)
				{
					return null;
				}

				ItemsCollection result = new ItemsCollection();
				if (d != null)
				{
					foreach (KeyValuePair<string, object> pair in d)
					{
						try
						{
							result[pair.Key] = Convert.ToUInt32(pair.Value);
						}
						catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
						{
							Log.Debug(String.Format("Can't cast {0} to uint(key: {1}).", pair.Value.ToString(), pair.Key));
						}
					}
				}
				return result;
			}
        }
    }
}
