/*
 * Builds an Entry in one call, and the compiler infers both type arguments from the key and the
 * value.
 */
namespace Property.Objects
{
    public static class EntryFactory
    {
        public static Entry<TKey, TValue> Create<TKey,TValue>(TKey key, TValue value)
        {
            Entry<TKey, TValue> pair = new Entry<TKey, TValue>();
            pair.Key = key;
            pair.Value = value;
            return pair;
        }
    }
}
