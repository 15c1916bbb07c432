/*
 * Entity with id, application, topic and profile ids plus push settings, kept in
 * DictionaryBasedEntity's key/value data. The plain fields read and write that data under a key
 * equal to the property name. push_properties turns whatever is stored into a Dictionary<string,
 * string> and writes the result back, so later reads and ToDictionary see the normalized form.
 */
using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{
    [Serializable]
    public class Subscriber : DictionaryBasedEntity
    {
        public Subscriber()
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

        public string topic_id
        {
            get { return getValueOrDefault<string>("topic_id"); }
            set { setValue("topic_id", value); }
        }

        public string profile_id
        {
            get { return getValueOrDefault<string>("profile_id"); }
            set { setValue("profile_id", value); }
        }

        public Dictionary<string, string> push_properties
        {
            get
            {
                Dictionary<string, string> pushProperties;
                object pushPropertiesObject = null;
                // A missing or null entry returns null without writing anything, so ToDictionary
                // keeps the field absent or null.
                if (dataRepresentation.ContainsKey("push_properties") && dataRepresentation["push_properties"] != null)
                {
                    pushPropertiesObject = dataRepresentation["push_properties"];
                }
                else
                {
                    return null;
                }

                // A stored Dictionary<string, string> is returned as the same instance, so changes
                // to it go straight into the entity's data.
                if (pushPropertiesObject is Dictionary<string, string>)
                {
                    return pushPropertiesObject as Dictionary<string, string>;
                }
                else if (pushPropertiesObject is Dictionary<string, object>)
                {
                    // Other dictionaries, such as a parsed JSON object, are copied: {"sound":
                    // "ding", "badge": 3} becomes {"sound": "ding", "badge": "3"}.
                    pushProperties = new Dictionary<string, string>();
                    // Each value is turned into text with ToString; a null value stays null.
                    foreach (KeyValuePair<string, object> pair in (pushPropertiesObject as Dictionary<string, object>))
                    {
                        pushProperties[pair.Key] = pair.Value?.ToString();
                    }
                }
                else
                {
                    // Any other stored type is replaced by an empty dictionary, and the write
                    // below drops the old value.
                    pushProperties = new Dictionary<string, string>();
                }

                // After this write-back, the next read takes the first branch and returns this
                // same instance.
                setValue("push_properties", pushProperties);
                return pushProperties;
            }
            set { setValue("push_properties", value); }
        }

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            AddValueToDictionary("id", id, skipNulls, ref dict);
            AddValueToDictionary("application_id", application_id, skipNulls, ref dict);
            AddValueToDictionary("topic_id", topic_id, skipNulls, ref dict);
            AddValueToDictionary("profile_id", profile_id, skipNulls, ref dict);
            AddValueToDictionary("push_properties", push_properties, skipNulls, ref dict);

            return dict;
        }
    }
}
