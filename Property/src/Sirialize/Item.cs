/*
 * Serves as the base for a settings object kept as a key-to-value table and written to or read
 * from XML through XmlAccesser. A derived class supplies the section name through getName and
 * seeds the table with setKey. The seeded values act as both defaults and type templates: load
 * reads only keys already in the table, and getValue picks its conversion from the runtime type of
 * each current value. getXmlString and getValue are paired type by type, so a value written by one
 * branch is read back by the matching branch. initPropety builds a nested PropertySetting template
 * from a file's node layout and then fills it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Text;
using System.Collections;

namespace Property.Sirialize
{
    public abstract class Item
    {
        /// <summary>
        /// load swaps in a new dictionary here rather than updating entries in place.
        /// </summary>
        private Dictionary<string, object> _keyColection;
        protected abstract string getName();

        protected Item()
            : base()
        {
            _keyColection = new Dictionary<string, object>();
        }

        /// <summary>
        /// 指定したキーと値をitemに追加する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        protected void setKey(string key, object value)
        {
            setKey(_keyColection, key, value);
        }
        /// <summary>
        /// Inserts or overwrites, so setting an existing key never throws, unlike Dictionary.Add.
        /// </summary>
        protected void setKey(Dictionary<string, object> table, string key, object value)
        {
            if (table.ContainsKey(key) == true)
            {
                table[key] = value;
            }
            else
            {
                table.Add(key, value);
            }
        }
        /// <summary>
        /// 指定したキーの値を返す
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected object getKey(string key)
        {
            return getKey(_keyColection, key);
        }
        /// <summary>
        /// A missing key and a key stored with null both return null, so callers cannot tell them
        /// apart here.
        /// </summary>
        protected object getKey(Dictionary<string, object> table, string key)
        {
            if (table.ContainsKey(key) == true)
            {
                return table[key];
            }
            return null;
        }

        #region save
        /// <summary>
        /// xmlを文字列の形で保存する。
        /// </summary>
        /// <returns></returns>
        public string saveXml()
        {
            xml.XmlAccesser accesser = new xml.XmlAccesser("saveString");
            // Every non-null entry becomes a config value under the section named by getName.
            save(accesser, _keyColection, getName());
            return accesser.ToString();
        }

        /// <summary>
        /// pathにitemの情報を保存する
        /// </summary>
        /// <param name="path"></param>
        public void save(string path)
        {
            // The false argument overwrites any existing file rather than appending to it, and the
            // text is written as UTF-8.
            using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8))
            {
                writer.Write(saveXml());
                writer.Close();
            }
        }

        /// <summary>
        /// xmlにitemの情報を保存する
        /// </summary>
        /// <param name="accesser"></param>
        /// <param name="table"></param>
        /// <param name="section"></param>
        private void save(xml.XmlAccesser accesser, Dictionary<string, object> table, string section)
        {
            foreach (string key in table.Keys)
            {
                object val = table[key];
                if (val == null)
                {
                    // ユーザーで管理しているのでスルー
                    continue;
                }
                accesser.setConfig(section, key, getXmlString(val, key));
            }
        }

        /// <summary>
        /// The section parameter is used only by the PropertySetting branch, where it names the
        /// root of the nested XML. Branch order matters: List&lt;string&gt; is tested before the
        /// general IList, so string lists are serialized with a fixed string element type.
        /// </summary>
        protected string getXmlString(object val, string section)
        {
            string xml = null;

            // 文字比較
            if (val is string)
            {
                xml = (string)val;
            }

            // 文字比較
            else if (val is int)
            {
                xml = val.ToString();
            }

            // Listはキーは取れない
            else if (val is List<string>)
            {
                List<string> ss = val as List<string>;
                xml = global::xml.Serializer.Serialize(ss.ToArray(), new Type[] { typeof(string) });
            }

            // Listはキーは取れない
            else if (val is IList)
            {
                IList ss = (IList)val;
                Type[] types = new Type[ss.Count];
                // Records one type per element, duplicates included; for example, a list holding
                // 1, 2 and "a" yields int, int, string.
                for (int i = 0; i < ss.Count; i++)
                {
                    types[i] = ss[i].GetType();
                }
                xml = global::xml.Serializer.Serialize(val, types);
            }

            // Tableはキーは取れない
            else if (val is DataSet)
            {
                DataSet ds = (DataSet)val;
                using (StringWriter sw = new StringWriter())
                {
                    // WriteSchema embeds the schema so that ReadXml in getValue can rebuild the
                    // tables and column types.
                    ds.WriteXml(sw, XmlWriteMode.WriteSchema);
                    xml = sw.ToString();
                }
            }

            else if (val is Dictionary<string, string>)
            {
                Dictionary<string, string> ss = val as Dictionary<string, string>;
                // The dictionary is copied into a Hashtable before serializing, and getValue
                // reverses this by copying a Hashtable back into a new dictionary.
                Hashtable s = new System.Collections.Hashtable();
                foreach (string key in ss.Keys)
                {
                    s.Add(key, ss[key]);
                }
                xml = global::xml.Serializer.Serialize(s);
            }

            else if (val is Collections.PropertySetting)
            {
                xml.XmlAccesser accesser = new xml.XmlAccesser(section);
                Collections.PropertySetting ps = val as Collections.PropertySetting;
                // Each setting name becomes an XML section and each key a config entry under it.
                // Values are converted recursively by this same method, so nested types such as
                // lists are handled entry by entry.
                foreach (string name in ps.PropertySettings.Keys)
                {
                    Collections.PropertySettingCollection psc = ps[name];
                    foreach (string key in psc.Keys)
                    {
                        accesser.setConfig(name, key, getXmlString(psc[key], key));
                    }
                }
                xml = accesser.ToString();
            }

            else
            {
                xml = global::xml.Serializer.Serialize(val);
            }

            return xml;
        }

        #endregion

        #region load
        public void loadXml(string val)
        {
            // Null or empty text leaves the current table, and so the defaults, unchanged.
            if (val == null || val.Length <= 0)
            {
                return;
            }
            xml.XmlAccesser accesser = new xml.XmlAccesser();
            accesser.readXml(val);

            // xml解析
            load(accesser, ref _keyColection, getName());
        }

        public void load(string path)
        {
            // A missing file also keeps the defaults.
            if (!File.Exists(path))
            {
                return;
            }
            // xml読み込み
            xml.XmlAccesser accesser = new xml.XmlAccesser(path);

            // xml解析
            load(accesser, ref _keyColection, getName());
            accesser.close();
        }

        private void load(xml.XmlAccesser xml, ref Dictionary<string, object> table, string section)
        {
            // Builds a fresh table from the existing keys only. XML entries with no matching key
            // are ignored, and a seeded key absent from the XML still goes through getValue with
            // whatever getConfig returns for it.
            Dictionary<string, object> table2 = new Dictionary<string, object>();

            foreach (string key in table.Keys)
            {
                object val = table[key];
                string data = xml.getConfig(section, key);
                table2.Add(key, getValue(val, data));
            }

            // Because the table is passed by ref, this assignment replaces the object's own field.
            table = table2;
        }

        /// <summary>
        /// val is the current value, used only for its runtime type and as a fallback default; data
        /// is the stored text. The method returns a new value and leaves val itself untouched.
        /// </summary>
        protected object getValue(object val, string data)
        {
            // string
            if (val is string)
            {
                return data;
            }

            // int
            else if (val is int)
            {
                // An absent key, which getConfig reads as "", keeps the default; this throws if
                // the text is not a number.
                if (string.IsNullOrEmpty(data))
                {
                    return val;
                }
                return int.Parse(data);
            }

            // List
            else if (val is List<string>)
            {
                // A result that is not a string array makes this cast throw, while a null result
                // keeps the default list.
                string[] ss = (string[])xml.Serializer.Deserialize(data);
                if (ss == null)
                {
                    return val;
                }
                List<string> ssl = new List<string>();
                ssl.AddRange(ss);
                return ssl;
            }

            // List
            else if (val is IList)
            {
                // Unlike the List<string> case, there is no fallback here: whatever Deserialize
                // returns replaces the list, null included.
                return xml.Serializer.Deserialize(data);
            }

            // Table
            else if (val is DataSet)
            {
                // ReadXml relies on the schema written by getXmlString; the template DataSet is
                // not reused.
                DataSet ds = new DataSet();
                using (StringReader sr = new StringReader(data))
                {
                    ds.ReadXml(sr);
                    return ds;
                }
            }

            else if (val is Dictionary<string, string>)
            {
                Hashtable s = xml.Serializer.Deserialize(data) as Hashtable;
                Dictionary<string, string> ss = new Dictionary<string, string>();

                // A result that is not a Hashtable, including null, gives an empty dictionary
                // rather than the stored default.
                if (s == null)
                {
                    return ss;
                }

                foreach (string key in s.Keys)
                {
                    ss.Add(key, s[key] as string);
                }
                return ss;
            }

            else if (val is Collections.PropertySetting)
            {
                // Mirrors the PropertySetting branch of getXmlString: psi supplies the names, the
                // keys and a template value for each key, and the result is built in a new
                // PropertySetting. For example, a template with name "form" and key "Width"
                // holding 0 reads config ("form", "Width") and parses it as an int.
                xml.XmlAccesser accesser = new xml.XmlAccesser();
                accesser.readXml(data);
                Collections.PropertySetting psi = val as Collections.PropertySetting;
                Collections.PropertySetting pso = new Collections.PropertySetting();
                foreach (string name in psi.PropertySettings.Keys)
                {
                    Collections.PropertySettingCollection pscs = psi[name];
                    Collections.PropertySettingCollection psco = new Collections.PropertySettingCollection();
                    foreach (string key in pscs.Keys)
                    {
                        psco.Add(key, getValue(pscs[key], accesser.getConfig(name, key)));
                    }
                    pso.Add(name, psco);
                }
                return pso;
            }

            else
            {
                try
                {
                    // Handles templates of any other type, including null. The text is
                    // deserialized, and if that throws, the raw string is returned instead.
                    return xml.Serializer.Deserialize(data);
                }
                catch (Exception)
                {
                    return data;
                }
            }
        }
        #endregion

        /// <summary>
        /// Reads the whole file as UTF-8 and derives a template from its node layout. Each name
        /// returned by getNodeList(null) becomes a setting name, and each name listed under it
        /// becomes a key with a null value. The same text is then passed to getValue, so every
        /// value goes through the fallback branch.
        /// </summary>
        protected Collections.PropertySetting initPropety(string path)
        {
            string val = null;
            using (StreamReader reader = new StreamReader(path, Encoding.UTF8))
            {
                val = reader.ReadToEnd();
                reader.Close();

                xml.XmlAccesser accesser = new xml.XmlAccesser();
                accesser.readXml(val);

                Collections.PropertySetting psc = new Property.Collections.PropertySetting();
                foreach (string category in accesser.getNodeList(null))
                {
                    Collections.PropertySettingCollection col = new Collections.PropertySettingCollection();
                    foreach (string category2 in accesser.getNodeList(category))
                    {
                        col.Add(category2, null);
                    }
                    psc.Add(category, col);
                }
                return getValue(psc, val) as Collections.PropertySetting;
            }
        }
    }
}
