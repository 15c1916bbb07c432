/*
 * Entity holding a state machine's id, type and properties text, a profile id and a parameters
 * dictionary, all stored in the key/value data that DictionaryBasedEntity keeps. Each property
 * reads and writes that data under a key spelled exactly like the property, so the lower_snake
 * names mirror the serialized field names. state_machine_properties stays a plain string, while
 * parameters is read as a nested dictionary through getAsDict.
 */
using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{
    [Serializable]
    public class AppliedState : DictionaryBasedEntity
    {
        public AppliedState()
        {
        }

        public string state_machine_id
        {
            get { return getValueOrDefault<string>("state_machine_id"); }
            set { setValue("state_machine_id", value); }
        }

        public string state_machine_type
        {
            get { return getValueOrDefault<string>("state_machine_type"); }
            set { setValue("state_machine_type", value); }
        }

        public string state_machine_properties
        {
            get { return getValueOrDefault<string>("state_machine_properties"); }
            set { setValue("state_machine_properties", value); }
        }

        public string profile_id
        {
            get { return getValueOrDefault<string>("profile_id"); }
            set { setValue("profile_id", value); }
        }

        public Dictionary<string, object> parameters
        {
            get { return getAsDict("parameters"); }
            set { setValue("parameters", value); }
        }

        /// <summary>
        /// Builds a new dictionary from the getters in a fixed order and passes skipNulls to
        /// AddValueToDictionary for every field; JSONConverter.ToJSON calls it with skipNulls
        /// false.
        /// </summary>
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            AddValueToDictionary("state_machine_id", state_machine_id, skipNulls, ref dict);
            AddValueToDictionary("state_machine_type", state_machine_type, skipNulls, ref dict);
            AddValueToDictionary("state_machine_properties", state_machine_properties, skipNulls, ref dict);
            AddValueToDictionary("profile_id", profile_id, skipNulls, ref dict);
            AddValueToDictionary("parameters", parameters, skipNulls, ref dict);
            return dict;
        }
    }
}
