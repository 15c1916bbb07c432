using System;
using System.Collections.Generic;
namespace Belvinia.Entities
{
    /// <summary>
    /// this class is based on the progress of a user when achieving an achievement.
    /// </summary>
	[Serializable]
	public class AchievementProgress : RelationElement
	{
		/// <summary>
		/// Properties.
		/// </summary>
		private PropertyCollection propertiesInstance;

		public AchievementProgress() : base()
		{

		}

		/// <summary>
		/// Builds a record whose properties and progress are both present, so Progress can be used
		/// at once without null checks.
		/// </summary>
		public static AchievementProgress CreateEmpty()
		{
			return new AchievementProgress()
			{
				properties = new PropertyCollection() {
					progress = new ProgressCollection()
				}
			};
		}

        [JsonIgnore]
		public override string TypeInFilter
		{
			get
			{
				return "Achievement.Progress";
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
        /// Shortcut to properties.progress; the setter creates an empty PropertyCollection first
        /// when none exists, so setting progress never fails on a missing properties entry.
        /// </summary>
        [JsonIgnore]
		public ProgressCollection Progress
		{
			get
			{
				return this.properties != null ? this.properties.progress : null;
			}
			set
			{
				if (this.properties == null)
				{
					this.properties = new PropertyCollection();
				}
				this.properties.progress = value;
			}
		}

        /// <summary>
        /// A record without properties writes a null "properties" entry, or none when skipNulls.
        /// </summary>
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
			var res = base.ToDictionary(skipNulls);
			AddValueToDictionary("properties", properties?.ToDictionary(skipNulls), skipNulls, ref res);

			return res;
        }

		[Serializable]
		public class PropertyCollection: DictionaryBasedEntity
		{
			/// <summary>
			/// Progress.
			/// </summary>
			private ProgressCollection progressInstance;


			public PropertyCollection() : base()
			{

			}

			/// <summary>
			/// Each progress value is converted to UInt32 one by one and cached. A value that
			/// cannot be cast or converted (negative, non-numeric) is logged and skipped, so it is
			/// missing from the result rather than failing the whole read.
			/// </summary>
			public ProgressCollection progress
			{
				get
				{
					if (this.progressInstance == null)
					{
						Dictionary<string, object> dict = this.getAsDict("progress");
						if (dict == null)
						{
							return null;
						}
						this.progressInstance = new ProgressCollection();
						// convert manually
						foreach (KeyValuePair<string, object> pair in dict)
						{
							try
							{
								// Convert.ToUInt32 accepts numbers held as long, double or string,
								// e.g. 5L or "5" both give 5.
								this.progressInstance[pair.Key] = Convert.ToUInt32(pair.Value);
							}
							catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
							{
								Log.Debug(String.Format("Could not convert object {0} to uint.", pair.Value.ToString()));

							}
						}
					}

					return this.progressInstance;
				}
				set
				{
					this.progressInstance = value;
					this.setValue("progress", value);
				}
			}

            public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
            {
				var res = base.ToDictionary(skipNulls);
				AddValueToDictionary("progress", progress, skipNulls, ref res);

				return res;
            }
        }

		public class ProgressCollection: Dictionary<string, UInt32>
		{
			public ProgressCollection() : base()
			{
				
			}
		}
	}
}
