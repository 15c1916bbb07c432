/*
 * Profile that also records a profile_template name in the shared key/value data. ToDictionary
 * starts from Profile's dictionary, built with the same skipNulls, and adds that one key.
 */
using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{
    [Serializable]
    public class TemplatedProfile : Profile
    {
        public TemplatedProfile()
        {
        }

        public string profile_template
        {
            get { return getValueOrDefault<string>("profile_template"); }
            set { setValue("profile_template", value); }
        }

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            Dictionary<string, object> dict = base.ToDictionary(skipNulls);
            AddValueToDictionary("profile_template", profile_template, skipNulls, ref dict);
            return dict;
        }
    }
}
