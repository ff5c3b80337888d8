using System;

namespace Norterex.Serialization
{
    /// <summary>
    /// Names an IWelnovoSerializable type in the file; a type without it is named by its DefineName.
    /// No AttributeUsage, so it fits any target, once each.
    /// </summary>
    public class QuadatraSerializeAttribute : Attribute
    {
        public readonly string Name;

        public QuadatraSerializeAttribute(string name)
        {
            // Stored as given; null is not rejected.
            Name = name;
        }
    }
}
