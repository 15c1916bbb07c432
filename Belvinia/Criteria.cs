using System.Collections;
using System.Collections.Generic;

namespace Belvinia
{
	/// <summary>
	/// Selects records by their fields and properties; an empty criteria selects every record.
	/// </summary>
	public class Criteria
	{
		public Criteria()
		{
			Filters = new FilterCollection();
		}

		public FilterCollection Filters { get; private set; }

		/// <summary>
		/// Field name to filter.
		/// </summary>
		public class FilterCollection : Dictionary<string, Filter>
		{
			/// <summary>
			/// A list value selects records whose field equals any of its values.
			/// </summary>
			public void AddSimpleValueFilter(string key, object value)
			{
				this[key] = new Filter
				{
					Operator = value is IList ? Filter.Operators.IN : Filter.Operators.EQ,
					Value = value
				};
			}
		}

		public class Filter
		{
			public enum Operators
			{
				EQ,
				IN
			}

			public Operators Operator { get; set; }

			/// <summary>
			/// One value for EQ; a list of values for IN.
			/// </summary>
			public object Value { get; set; }
		}
	}
}
