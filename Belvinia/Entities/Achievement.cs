using System;
using System.Collections.Generic;


namespace Belvinia.Entities
{
    /// <summary>
    /// This class encapsulates an achievement and contains the information,
    /// that the backend gets to know, when the achievement is uploaded
    /// </summary>
	[Serializable]
	public class Achievement : Resource
	{
		/// <summary>
		/// Content.
		/// </summary>
		private Content contentInstance;

		public Achievement() : base()
		{

		}

		/// <summary>
		/// The parsed Content is cached on first read, so later edits to it are seen by this record
		/// through the shared Data dictionary. Returns null without caching while the record has no
		/// "content" sub-dictionary.
		/// </summary>
		public Content content
		{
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
			// Keeps the cache and the stored value in step; setting null stores a null "content"
			// entry.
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
				return "Achievement";
			}
		}

		/// <summary>
		/// this shortcut returns the requirement amount
		/// </summary>
		/// <value>the requirement.</value>
        [JsonIgnore]
		public UInt32 Requirement
		{
			get
			{
				// A missing content or requirement counts as 1, so an achievement with no stated
				// requirement unlocks after one unit of progress.
				UInt32 requirementValue = 1;
				if (this.content == null)
				{
					return requirementValue; // default value
				}

				return this.content.requirement.HasValue ? this.content.requirement.Value : requirementValue; // default Value
			}
		}

		/// <summary>
		/// This shortcut to see, if the achievement is hidden
		/// </summary>
		/// <value><c>true</c> if is hidden; otherwise, <c>false</c>.</value>
        [JsonIgnore]
		public bool IsHidden
		{
			get
			{
				// Missing content or is_hidden means the achievement is shown.
				bool isHiddenValue = false;
				if (this.content == null)
				{
					return isHiddenValue;
				}

				return this.content.is_hidden.HasValue ? this.content.is_hidden.Value : isHiddenValue;
			}
		}

		/// <summary>
		/// Shortcut to get the amount of points awarded when unlocking this achievement
		/// </summary>
		/// <value>The points.</value>
        [JsonIgnore]
		public UInt32 Points
		{
			get
			{
				// Missing content or points awards 0 points.
				UInt32 pointsValue = 0;
				if (this.content == null)
				{
					return pointsValue;
				}
				return this.content.points.HasValue ? this.content.points.Value : pointsValue;
			}
		}

        /// <summary>
        /// Writes the base resource fields first, then the content sub-dictionary under "content".
        /// </summary>
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
			Dictionary<string, object> res = base.ToDictionary(skipNulls);
			AddValueToDictionary("content", content, skipNulls, ref res);

			return res;
        }

		/// <summary>
		/// this content class represents a subdictonary with content information
		/// </summary>
		[Serializable]
		public class Content : DictionaryBasedEntity
		{

			/// <summary>
			/// The reward instance.
			/// </summary>
			private List<AddedValue> rewardInstance;

			public Content() : base()
			{

			}

			/// <summary>
			/// Gets or sets the name.
			/// </summary>
			/// <value>The name.</value>
			public string name
			{
				get
				{
					return this.getValueOrDefault<string>("name");
				}
				set
				{
					this.setValue("name", value);
				}
			}

			/// <summary>
			/// Gets or sets the description.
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
			/// Gets or sets the requirement.
			/// </summary>
			/// <value>The requirement.</value>
			public UInt32? requirement
			{
				get
				{
					return this.getValueOrDefault<UInt32?>("requirement");
				}
				set
				{
					this.setValue("requirement", value);
				}
			}

			/// <summary>
			/// Gets or sets the reward field.
			/// </summary>
			/// <value>The reward.</value>
			public List<AddedValue> reward
			{
				// Parsed once from "reward" and cached; later changes to the stored "reward" value
				// are not picked up until the setter is used.
				get
				{
					if (this.rewardInstance == null)
					{
						this.rewardInstance = this.convertToList<AddedValue>("reward", null);
					}

					return this.rewardInstance;
				}
				set
				{
					this.rewardInstance = value;
					this.setValue("reward", value);
				}
			}

			public bool? is_hidden
			{
				get
				{
					return this.getValueOrDefault<Nullable<bool>>("is_hidden");
				}
				set
				{
					this.setValue("is_hidden", value);
				}
			}

			public UInt32? points
			{
				get
				{
					return this.getValueOrDefault<Nullable<UInt32>>("points");
				}
				set
				{
					this.setValue("points", value);
				}
			}

            /// <summary>
            /// Builds a fresh dictionary from the typed fields only, so keys in Data that have no
            /// property here are left out of the output.
            /// </summary>
            public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
            {
				var res = new Dictionary<string, object>();
				AddValueToDictionary("name", name, skipNulls, ref res);
				AddValueToDictionary("description", description, skipNulls, ref res);
				AddValueToDictionary("requirement", requirement, skipNulls, ref res);
				AddValueToDictionary("is_hidden", is_hidden, skipNulls, ref res);
				AddValueToDictionary("points", points, skipNulls, ref res);
				AddValueToDictionary("reward", reward, skipNulls, ref res);

				return res;
            }
		}
	}
}
