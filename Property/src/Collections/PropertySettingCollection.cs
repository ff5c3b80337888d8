/*
 * Stores one group's settings as a name-to-value dictionary. In PropertyControl each key is a
 * property name, and each value is what that property is given or what was read back from it.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Property.Collections
{
    [Serializable()]
    public class PropertySettingCollection : IEnumerable
    {
        private Dictionary<string, object> _propertySettings = new Dictionary<string, object>();

        public Dictionary<string, object> PropertySettings
        {
            get
            {
                return _propertySettings;
            }
        }

        public ICollection Keys
        {
            get
            {
                return this._propertySettings.Keys;
            }
        }

        /// <summary>
        /// Unlike the indexer of PropertySetting, an absent key here throws KeyNotFoundException
        /// instead of returning null.
        /// </summary>
        public object this[string key]
        {
            get
            {
                return this._propertySettings[key];
            }
        }

        #region IEnumerable メンバ

        public void Add(string key, object value)
        {
            _propertySettings.Add(key, value);
        }

        public void Clear()
        {
            _propertySettings.Clear();
        }

        /// <summary>
        /// Enumeration yields boxed KeyValuePair&lt;string, object&gt; entries, not bare values.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _propertySettings.GetEnumerator();
        }
        #endregion
    }
}
