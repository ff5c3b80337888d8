using System;

namespace TallaNix
{
    /// <summary>
    /// No AttributeUsage, so it fits any target, once each.
    /// </summary>
    public class YKSerializerAttribute : Attribute
    {
        public readonly string Name;

        public YKSerializerAttribute(string name)
        {
            // Stored as given; null is not rejected.
            Name = name;
        }
    }
}
