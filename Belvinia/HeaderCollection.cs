/*
 * String-to-string header map with helpers that print it, merge another set into it, and build it
 * from a multi-valued header dictionary by keeping the first value of each name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belvinia
{
    public class HeaderCollection : Dictionary<string, string>
    {
        public static readonly string BelviniaRequestIdHeaderName = "Belvinia-Request-Id";

        public HeaderCollection()
        {
        }

        public override string ToString()
        {
            // Writes each pair as "key": "value" joined by commas, for example {"A": "1","B":
            // "2"}, in the dictionary's enumeration order.
            return "{" + string.Join(",", (from kv in this
                                           select string.Format("\"{0}\": \"{1}\"", kv.Key, kv.Value)).ToArray()) + "}";
        }

        public void MergeWithOther(HeaderCollection headers)
        {
            foreach (var kv in headers)
            {
                // On a shared key the other collection's value wins.
                this[kv.Key] = kv.Value;
            }
        }

        public static HeaderCollection FromDictionary(IDictionary<string, List<string>> dictionary)
        {
            HeaderCollection headers = new HeaderCollection();
            foreach (var item in dictionary)
            {
                // An empty value list stores null for that name.
                headers[item.Key] = item.Value.FirstOrDefault();
            }
            return headers;
        }
    }
}
