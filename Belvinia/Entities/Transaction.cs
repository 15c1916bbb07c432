/*
 * Entity with a transaction's ids, type, status, creation time and a properties dictionary, all
 * kept in DictionaryBasedEntity's key/value data under keys equal to the property names. Every
 * field except created and properties is a plain string, so status here is text, not a numeric
 * code. created is read as a nullable DateTime and can hold no value, and properties comes back as
 * a nested dictionary through getAsDict.
 */
using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{
    [Serializable]
    public class Transaction : DictionaryBasedEntity
    {
        public Transaction()
        {
        }

        public string id
        {
            get { return getValueOrDefault<string>("id"); }
            set { setValue("id", value); }
        }

        public string application_id
        {
            get { return getValueOrDefault<string>("application_id"); }
            set { setValue("application_id", value); }
        }

        public string profile_id
        {
            get { return getValueOrDefault<string>("profile_id"); }
            set { setValue("profile_id", value); }
        }

        public string account_id
        {
            get { return getValueOrDefault<string>("account_id"); }
            set { setValue("account_id", value); }
        }

        public string external_id
        {
            get { return getValueOrDefault<string>("external_id"); }
            set { setValue("external_id", value); }
        }

        public string type
        {
            get { return getValueOrDefault<string>("type"); }
            set { setValue("type", value); }
        }

        public string status
        {
            get { return getValueOrDefault<string>("status"); }
            set { setValue("status", value); }
        }

        public DateTime? created
        {
            get { return getValueOrDefault<DateTime?>("created"); }
            set { setValue("created", value); }
        }

        public Dictionary<string, object> properties
        {
            get { return getAsDict("properties"); }
            set { setValue("properties", value); }
        }

        /// <summary>
        /// Builds a new dictionary from the getters in a fixed order, id first and properties last,
        /// passing skipNulls to AddValueToDictionary for every field, created included.
        /// </summary>
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            AddValueToDictionary("id", id, skipNulls, ref dict);
            AddValueToDictionary("application_id", application_id, skipNulls, ref dict);
            AddValueToDictionary("profile_id", profile_id, skipNulls, ref dict);
            AddValueToDictionary("account_id", account_id, skipNulls, ref dict);
            AddValueToDictionary("external_id", external_id, skipNulls, ref dict);
            AddValueToDictionary("type", type, skipNulls, ref dict);
            AddValueToDictionary("status", status, skipNulls, ref dict);
            AddValueToDictionary("created", created, skipNulls, ref dict);
            AddValueToDictionary("properties", properties, skipNulls, ref dict);
            return dict;
        }
    }
}
