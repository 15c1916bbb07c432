using System;
using System.Collections.Generic;


namespace Belvinia.Entities
{
    /// <summary>
    /// This relation object handles the validation. It contains the player and the in app package he purchased. 
    /// </summary>
		[Serializable]
		public class IAPTransaction : RelationElement
		{
			/// <summary>
			/// Properties.
			/// </summary>
			private PropertyCollection propertiesInstance;

			public IAPTransaction() : base()
			{

			}

			[JsonIgnore]
			public override string TypeInFilter
			{
				get
				{
					return "Transaction.IAP";
				}
			}

			/// <summary>
			/// Cached wrapper over the "properties" sub-dictionary; null while the record has none.
			/// </summary>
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

            public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
            {
				Dictionary<string, object> res = base.ToDictionary(skipNulls);
				AddValueToDictionary("properties", properties, skipNulls, ref res);

				return res;
            }

			/// <summary>
			/// The properties extension adds additional detail information regarding the validation.
			/// </summary>
			[Serializable]
			public class PropertyCollection: DictionaryBasedEntity
			{
				public PropertyCollection(): base()
				{
				}

				/// <summary>
				/// The application id this validation belongs to.
				/// </summary>
				public string application_id
				{
					get
					{
						return this.getValueOrDefault<string>("application_id");
					}
					set
					{
						setValue("application_id", value);
					}
				}

				/// <summary>
				/// Gets or sets the package_id.
				/// </summary>
				/// <value>The package_id.</value>
				public string package_id
				{
					get
					{
						return this.getValueOrDefault<string>("package_id");
					}
					set
					{
						setValue("package_id", value);
					}
				}

				/// <summary>
				/// Gets or sets the price of the package.
				/// </summary>
				/// <value>The price_real.</value>
				public string price_real
				{
					get
					{
						return this.getValueOrDefault<string>("price_real");
					}
					set
					{
						setValue("price_real", value);
					}
				}

				/// <summary>
				/// Gets or sets the status of the Transaction. There are the following possible one:
				/// "validated", "cancelled_by_seller", "denied_by_seller", "canceled_by_buyer",
				/// "recovered", "successful", "failed" 
				/// </summary>
				/// <value>The status.</value>
				public string status
				{
					get
					{
						return this.getValueOrDefault<string>("status");
					}
					set
					{
						setValue("status", value);
					}
				}

				/// <summary>
                /// If the transaction got refused, the store sends us a reason. The values can be anything,
                /// but typically lack_of_funds, if the user can't afford it or business_error, if another error
                /// happened in the store, we can't resolve.
				/// </summary>
				/// <value>The reason.</value>
				public string reason
				{
					get
					{
						return this.getValueOrDefault<string>("reason");
					}
					set
					{
						setValue("reason", value);
					}
				}

                /// <summary>
                /// Only the five typed fields are written; any other key in Data is dropped from
                /// the output.
                /// </summary>
                public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
                {
					var res = new Dictionary<string, object>();
					AddValueToDictionary("application_id", application_id, skipNulls, ref res);
					AddValueToDictionary("package_id", package_id, skipNulls, ref res);
					AddValueToDictionary("price_real", price_real, skipNulls, ref res);
					AddValueToDictionary("status", status, skipNulls, ref res);
					AddValueToDictionary("reason", reason, skipNulls, ref res);

					return res;
                }
			}
		}
	}
