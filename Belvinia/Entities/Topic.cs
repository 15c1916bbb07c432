/*
 * Entity with ids, a name, a description, a predicates list and a properties dictionary, all held
 * in DictionaryBasedEntity's key/value data under keys equal to the property names. predicates
 * converts a stored value that is not yet a string array, such as a list from parsed JSON, and
 * stores the array so later reads return it directly. ToDictionary gathers every field through the
 * getters, so serializing also triggers that conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvinia.Entities
{
    [Serializable]
    public class Topic : DictionaryBasedEntity
    {
        public Topic()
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

        public string name
        {
            get { return getValueOrDefault<string>("name"); }
            set { setValue("name", value); }
        }

        public string description
        {
            get { return getValueOrDefault<string>("description"); }
            set { setValue("description", value); }
        }

        public string[] predicates
        {
            get
            {
                object storedPredicates = null;
                // A missing key and a key holding null both give null, and nothing is written.
                if (dataRepresentation.ContainsKey("predicates"))
                {
                    storedPredicates = dataRepresentation["predicates"];
                }

                if (storedPredicates == null)
                {
                    return null;
                }
                else if (storedPredicates is string[])
                {
                    return storedPredicates as string[];
                }
                else
                {
                    // The conversion itself is left to convertToList; its result is stored as a
                    // string[] so later reads take the branch above.
                    List<string> predicatesList = convertToList<string>("predicates", null);
                    setValue("predicates", predicatesList.ToArray());
                    return predicatesList.ToArray();
                }
            }
            set { setValue("predicates", value); }
        }

        public Dictionary<string, object> properties
        {
            get { return getAsDict("properties"); }
            set { setValue("properties", value); }
        }

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            AddValueToDictionary("id", id, skipNulls, ref dict);
            AddValueToDictionary("application_id", application_id, skipNulls, ref dict);
            AddValueToDictionary("name", name, skipNulls, ref dict);
            AddValueToDictionary("description", description, skipNulls, ref dict);
            AddValueToDictionary("predicates", predicates, skipNulls, ref dict);
            AddValueToDictionary("properties", properties, skipNulls, ref dict);
            return dict;
        }
    }
}
