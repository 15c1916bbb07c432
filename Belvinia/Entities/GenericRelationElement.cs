/*
 * Relation element without a typed properties view. "properties" is read and written as a plain
 * dictionary, and the filter type is the record's own relation_type, so it follows the loaded
 * data.
 */
using System.Collections.Generic;

namespace Belvinia.Entities
{
    public class GenericRelationElement : RelationElement
    {
        public GenericRelationElement(): base()
        {
        }

        public Dictionary<string, object> properties
        {
            get
            {
                return getAsDict("properties");
            }
            set
            {
                setValue("properties", value);
            }
        }

        [JsonIgnore]
        public override string TypeInFilter
        {
            get
            {
                return this.relation_type;
            }
        }

        /// <summary>
        /// Base fields come first, then the raw properties dictionary under "properties".
        /// </summary>
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var res = base.ToDictionary(skipNulls);
            AddValueToDictionary("properties", properties, skipNulls, ref res);
            return res;
        }
    }
}
