/*
 * Holds named groups of settings: each string name maps to a PropertySettingCollection of property
 * values. PropertyControl and Item use it as the outer level of a two-level setting table.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Property.Collections
{
    [Serializable()]
    public class PropertySetting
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
        /// Returns null both for an absent key and for a stored value that is not a
        /// PropertySettingCollection, because the as-cast yields null.
        /// </summary>
        public PropertySettingCollection this[string key]
        {
            get
            {
                if (this._propertySettings.ContainsKey(key) == true)
                {
                    return this._propertySettings[key] as PropertySettingCollection;
                }
                return null;
            }
        }

        public void Add(string key, PropertySettingCollection psc)
        {
            _propertySettings.Add(key, psc);
        }
    }
}
