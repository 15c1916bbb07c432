/*
 * JSON entry point built on the bundled fastJSON library: ToObject parses text into generic
 * objects, the ToJSON overloads write exceptions, entities and other objects, and Init registers
 * the date handlers with the library. Entities are first turned into dictionaries through
 * ToDictionary, so for them the library only sees plain dictionaries. Every write uses the shared
 * config.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Belvinia.Entities;
using System.Collections;
using System.Globalization;
using fastJSONModBelvinia;

namespace Belvinia
{
    public static class JSONConverter
    { 
        public static void Init()
        {
            // DateTime values go through exportDateTime and parseDate only after Init has
            // registered them.
            JSON.RegisterCustomType(typeof(DateTime), exportDateTime, parseDate);
            JSON.RegisterCustomType (typeof(DateTime?), (object dt) => {
				return string.Empty;
			}, (string s) => { return DateTime.Now; });

			config.UseExtensions = false;
        }

        public static object ToObject(string jsonString)
        {
            try
            {
                // JSON objects come back as Dictionary<string, object>, which is the type
                // BaseException casts them to.
                var parser = new JsonParser(jsonString);
                return parser.Decode();
            }
            catch (Exception ex)
            {
                // Any parse failure is rethrown with the full JSON text and the original exception
                // as the inner exception.
                throw new JSONDeserializationException(string.Format("Failed to deserialize JSON to object of type: JSON: {0}: Inner Exception {1}", jsonString, ex.ToString()), ex);  
            }
        }

        public static string ToJSON(BaseException exception)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // type and status are always written, even when null or 0; the other fields are
            // written only when set.
            dict["type"] = exception.Type;
            dict["status"] = exception.Status;

            if (exception.Details != null)
            {
                dict["details"] = exception.Details;
            }

            if (exception.Error != null)
            {
                dict["error"] = exception.Error;
            }

            if (exception.Title != null)
            {
                dict["title"] = exception.Title;
            }

            if (exception.Message != null)
            {
                dict["message"] = exception.Message;
            }

            return ToJSON(dict);
        }

        public static string ToJSON(object obj)
        {
            DictionaryBasedEntity dictionaryBasedEntity = obj as DictionaryBasedEntity;
            if (dictionaryBasedEntity != null)
            {
                // Entities are flattened through ToDictionary with skipNulls false before the
                // library writes them.
                return JSON.ToJSON(dictionaryBasedEntity.ToDictionary(skipNulls: false), config);
            }

            return JSON.ToJSON(obj, config);
        }
        
		/// <summary>
		/// An empty sequence returns "[]": it has no trailing comma to replace, so it is closed here.
		/// </summary>
		public static string ToJSONFromEntities<TEntity>(IEnumerable<TEntity> obj) where TEntity : DictionaryBasedEntity
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("[");
			foreach (TEntity entity in obj)
			{
				builder.Append(entity.ToJSONSkipNulls());
				builder.Append(",");
			}
			if (builder.Length == 1) builder.Append("]");
			// With entities, "[{...},{...}," has its final comma turned into "]", giving
			// "[{...},{...}]".
			builder.Replace(",", "]", builder.Length-1, 1);
			return builder.ToString();
		}

		private static string exportDateTime(object o) 
		{
			// Uses the invariant culture with a zzz offset such as "+02:00" at the end; fractional
			// seconds are not written.
			return ((DateTime)o).ToString(@"yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
		}

		private static string exportNullableDatetime(object o) 
		{
			DateTime? dt = (DateTime)o;

			return dt != null ? exportDateTime(dt.Value) : null;
		}

		private static object parseDate(string s)
		{
			// DateTime.Parse reads the text using the current culture.
			return DateTime.Parse(s);
		}

		private static object parseNullableDateTime(string s) 
		{
			return DateTime.Parse (s);
		}

		/// <summary>
		/// UseExtensions off keeps fastJSON from adding its own type metadata, IgnoreAttributes
		/// skips properties marked JsonIgnore, and SerializeNullValues writes nulls instead of
		/// omitting them.
		/// </summary>
		private static JSONParameters config = new JSONParameters {
			UseExtensions = false,
			IgnoreAttributes = new List<Type>(new Type[]{ typeof(JsonIgnoreAttribute) }),
			SerializeNullValues = true
		};
    }
}
