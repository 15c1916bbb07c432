/*
 * Marker for properties; JSONConverter's settings list it among the attributes the JSON writer
 * ignores.
 */
using System;

namespace Belvinia
{
    [AttributeUsage(AttributeTargets.Property)]
    public class JsonIgnoreAttribute : Attribute
    {
        public JsonIgnoreAttribute()
        {
        }
    }
}
