/*
 * A mutable, serializable key-value pair whose two members are plain read-write properties with no
 * checks; two entries with equal contents remain distinct objects under equality.
 */
using System;

namespace Property.Objects
{
    [Serializable()]
    public class Entry<TKey, TValue>
    {
        private TKey _key;
        private TValue _value;

        public TKey Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        public TValue Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

    }
}
