/*
 * Models a buy-transaction relation, filtered as "Transaction.Buy", whose "properties"
 * sub-dictionary is exposed through the nested TransactionDetails view. The view is built lazily
 * from the stored dictionary and then cached on the instance. The setter keeps that cache and the
 * stored entry in step. Each detail property reads and writes one key of the view's Data.
 */
using System.Collections.Generic;


namespace Belvinia.Entities
{
	public class BuyTransaction: RelationElement
	{
		/// <summary>
		/// The transaction details instance.
		/// </summary>
		private TransactionDetails transactionDetailsInstance;

		public BuyTransaction() : base()
		{
			
		}

		/// <summary>
		/// Gets or sets the parameter containing the transaction details.
		/// </summary>
		/// <value>The properties.</value>
		public TransactionDetails properties
		{
			get
			{
				// The wrapper is created only once per instance. Later reads return the cached
				// view, so a "properties" entry replaced by other means is not picked up once the
				// cache exists.
				if (this.transactionDetailsInstance == null)
				{
					Dictionary<string, object> dict = this.getAsDict("properties");
					if (dict == null)
					{
						// Nothing is cached on this path, so a later read tries again after
						// properties have been stored.
						return null;
					}

					this.transactionDetailsInstance = new TransactionDetails();
					this.transactionDetailsInstance.Data = dict;
				}
				return this.transactionDetailsInstance;
			}
			set
			{
				// The cache and the stored entry change together. Null clears the cache and stores
				// a null "properties" entry.
				this.transactionDetailsInstance = value;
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

		public override string TypeInFilter
		{
			get
			{
				return "Transaction.Buy";
			}
		}

        public override Dictionary<string, object> ToDictionary(bool skipNulls)
        {
			// Base fields come first. "properties" is then added as the TransactionDetails view
			// object itself, not as a nested dictionary built by its ToDictionary.
			Dictionary<string, object> res = base.ToDictionary(skipNulls);

			AddValueToDictionary("properties", properties, skipNulls, ref res);

			return res;
        }

		/// <summary>
		/// Typed view over the "properties" dictionary. Each property below maps to one key of
		/// Data, with no caching of its own.
		/// </summary>
		public class TransactionDetails: DictionaryBasedEntity
		{
			public TransactionDetails(): base()
			{
			}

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

			public string purchasable_label
			{
				get
				{
					return this.getValueOrDefault<string>("purchasable_label");
				}
				set
				{
					setValue("purchasable_label", value);
				}
			}

			public string resource_type
			{
				get
				{
					return this.getValueOrDefault<string>("resource_type");
				}
				set
				{
					setValue("resource_type", value);
				}
			}

			public int quantity
			{
				get
				{
					return this.getValueOrDefault<int>("quantity");
				}
				set
				{
					setValue("quantity", value);
				}
			}

			public string promotion_package_label
			{
				get
				{
					return this.getValueOrDefault<string>("promotion_package_label");
				}
				set
				{
					setValue("promotion_package_label", value);
				}
			}

            public Dictionary<string, int> requested_price
            {
                get
                {
                    return this.getValueOrDefault<Dictionary<string, int>>("requested_price");
                }
                set
                {
                    setValue("requested_price", value);
                }
            }



		}
	}
}
