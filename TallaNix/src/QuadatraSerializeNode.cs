/*
 * Wraps one item element of an XML document and works in one of two modes. The writing constructor
 * appends an item tagged with the value's registered name, and the Add and Set overloads add
 * member elements under it. Each member holds text or, for a nested object, a further item written
 * by a child node. The reading constructor checks an existing item and indexes its members by
 * name. The Get overloads then turn member text back into values, and GetObject builds a child
 * node, gets a fresh instance from the table and lets it read itself. Simple values travel as text
 * through the private ToString and To... converters.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Norterex.Serialization
{
    /// <summary>
    /// QuadatraSerializer専用のクラス
    /// </summary>
    public sealed class QuadatraSerializeNode
    {

        /// <summary>XML要素名がitemの定数</summary>
        private const string _ELM_ITEM = "item";
        /// <summary>XML要素名がmemberの定数</summary>
        private const string _ELM_MEMBER = "member";
        // ノード要素の属性名定数
        /// <summary>definenameの定数</summary>
        private const string _ATTR_DEFINE = "define";
        /// <summary>nameの定数</summary>
        private const string _ATTR_NAME = "name";

        /// <summary>QuadatraSerializerの関連するXmlDocument</summary>
        private XmlDocument _doc;
        /// <summary>親のノード</summary>
        private XmlElement _parent;
        /// <summary>自分のノード</summary>
        private XmlElement _mynode;
        /// <summary>自分のノードの数</summary>
        private int _count;
        /// <summary>デシリアライズするときに使う一時的なIYSインスタンスの変数</summary>
        private IWelnovoSerializable _temp;
        /// <summary>識別文字列</summary>
        private string _defineStr;
        /// <summary>ノード名のインデックス</summary>
        private Dictionary<string, XmlElement> _childNodeIndex;
        /// <summary>ノード名の一覧</summary>
        private List<string> _childKeys;

        /// <summary>クラス内シリアライズ用Constructor</summary>
        /// <param name="doc">XmlDocument</param>
        /// <param name="parent">親になるXmlNode</param>
        internal QuadatraSerializeNode(XmlDocument doc, XmlElement parent, IWelnovoSerializable ivs)
        {

            // Serializing an unregistered type (one without QuadatraSerializeAttribute that was
            // never added) fails before any element is created, so the parent is left unchanged.
            if (!QuadatraSerializeTable.HasType(ivs.GetType()))
            {
                throw new QuadatraSerializeException();
            }

            // Only this constructor sets _doc, and only the reading constructor builds the member
            // index, so a node supports either writing or reading, not both.
            _doc = doc;
            _parent = parent;
            // The item is tagged with the registered name, for example "vcstrlist" for a
            // StringQuadatraList; the reading side uses this tag to choose the type to
            // instantiate.
            _mynode = doc.CreateElement(_ELM_ITEM);
            _defineStr = QuadatraSerializeTable.GetName(ivs.GetType());
            _mynode.SetAttribute(_ATTR_DEFINE, _defineStr);
            _parent.AppendChild(_mynode);

        }

        /// <summary>クラス内デシリアライズ用Constructor</summary>
        /// <param name="doc">XmlDocument</param>
        /// <param name="parent">デシリアライズして持ってくるXmlNode</param>
        internal QuadatraSerializeNode(XmlDocument doc, XmlElement parent)
        {
            // This name-to-element map is the only source the Get methods read from; lookups of a
            // missing name throw KeyNotFoundException.
            _childNodeIndex = new Dictionary<string, XmlElement>();

            XmlNodeList xnl = parent.ChildNodes;
            // The parent must hold exactly one child node, and that node must be an element; a
            // second item, a text node or an XML comment beside it makes the read fail.
            if (xnl != null && xnl.Count == 1 && xnl[0] != null && xnl[0] is XmlElement)
            {
                // The element's own name is not checked; only its define attribute identifies what
                // it holds.
                _mynode = parent.FirstChild as XmlElement;

                if (_mynode.HasAttribute(_ATTR_DEFINE))
                {
                    _defineStr = _mynode.GetAttribute(_ATTR_DEFINE);
                    // HasName may scan every loaded assembly for attributed types before
                    // concluding that the tag is unknown.
                    if (!QuadatraSerializeTable.HasName(_defineStr))
                    {
                        // An unregistered tag fails here, before any member is looked at.
                        throw new QuadatraSerializeException();
                    }
                }
                else
                {
                    throw new QuadatraSerializeException();
                }

                // _count counts only the members accepted below; any other child of the item
                // aborts the whole read.
                _count = 0;
                foreach (XmlNode xn in _mynode.ChildNodes)
                {
                    // Every child of the item must be a member element that carries a name
                    // attribute.
                    if (xn is XmlElement && string.Equals(xn.Name,_ELM_MEMBER))
                    {
                        XmlAttribute xa = xn.Attributes[_ATTR_NAME];
                        if (xa != null)
                        {
                            // Duplicate member names throw ArgumentException from Dictionary.Add
                            // rather than QuadatraSerializeException.
                            _childNodeIndex.Add(xa.Value, xn as XmlElement);
                            // _count ends equal to the number of named members, which the
                            // containers use as their element count.
                            _count++;
                        }
                        else
                        {
                            throw new QuadatraSerializeException();
                        }
                    }
                    else
                    {
                        throw new QuadatraSerializeException();
                    }
                }

                // The key list fixes the order returned by GetMemberNameByIndex and follows the
                // index's key enumeration; an item with no members gives an empty list and Count
                // 0.
                if (_childNodeIndex.Keys != null && _childNodeIndex.Keys.Count > 0)
                {
                    _childKeys = new List<string>(_childNodeIndex.Keys);
                } else
                {
                    _childKeys = new List<string>();
                }
            }
            else
            {
                throw new QuadatraSerializeException();
            }
        }

        /// <summary>識別文字列</summary>
        public string DefineString { get { return _defineStr; } }

        /// <summary>子ノードの数</summary>
        public int Count { get { return _count; } }

        /// <summary>引数に指定した位置の子ノードの名前を返す</summary>
        /// <param name="i">子ノードの位置</param>
        /// <returns>子ノードの名前</returns>
        public string GetMemberNameByIndex(int i)
        {
            // i must run from 0 to Count-1; any other value throws ArgumentOutOfRangeException
            // from the list.
            return _childKeys[i];
        }

        /// <summary>引数に指定した名前の子ノードがあるかを返す</summary>
        /// <param name="key">子ノードの検索文字</param>
        /// <returns>存在するかどうか</returns>
        public bool Contains(string key)
        {
            // Linear search over the key list; the Get overloads that take a default rely on it to
            // decide between the stored value and the default.
            return _childKeys.Contains(key);
        }

        /// <summary>デシリアライズしたIWelnovoSerializableのインスタンス</summary>
        public IWelnovoSerializable Instance { get { return _temp; } set { _temp = value; } }

        /// <summary>自分に小ノードを追加する処理(Root)</summary>
        /// <param name="key">デリゲートなどして渡す用にちょっとカスタムした、既定のディクショナリのキー</param>
        /// <param name="value">小ノードにする文字列</param>
        private void AddRoot(string key, string value)
        {
            // Each value becomes <member name="key">text</member>; for example, Add("w", 12)
            // yields a member named w with the text 12.
            XmlElement childItem = _doc.CreateElement(_ELM_MEMBER);

            XmlText childText = _doc.CreateTextNode(value);

            childItem.SetAttribute(_ATTR_NAME, key);

            childItem.AppendChild(childText);

            _mynode.AppendChild(childItem);

            // Nothing checks for a repeated key while writing; a repeated name only shows up when
            // the file is read back.
            _count++;

        }

        /// <summary>自分に小ノードを追加する処理(Root)</summary>
        /// <param name="keys">keyになる文字列</param>
        /// <param name="value">小ノードにするインスタンス</param>
        /// <exception cref="QuadatraSerializeException" />
        private void AddRoot(string keys, IWelnovoSerializable value)
        {
            // The member is attached before the child node is built, so if the value's type is
            // unregistered, the constructor throws and an empty member stays in the document.
            XmlElement childItem = _doc.CreateElement(_ELM_MEMBER);
            childItem.SetAttribute(_ATTR_NAME, keys);
            _mynode.AppendChild(childItem);

            // The child node appends its own item under the member, giving the member > item >
            // members nesting that GetObject expects.
            QuadatraSerializeNode node = new QuadatraSerializeNode(_doc, childItem, value);

            // Recursion happens here: the value writes its own members into the child node, so the
            // nesting depth follows the object graph.
            value.Serialize(ref node);

            // _count grows only after the nested write has finished without throwing.
            _count++;
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするインスタンス</param>
        public void Add(string key, IWelnovoSerializable value)
        {
            AddRoot(key, value);
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにする文字列</param>
        public void Add(string key, string value)
        {
            AddRoot(key, value);
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするbool</param>
        public void Add(string key, bool value)
        {
            // A bool is stored as "1" or "0", not "True" or "False", and only that form is read
            // back.
            AddRoot(key, ToString(value));
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするbyte</param>
        public void Add(string key, byte value)
        {
            // Integer types are written with ToString() and read back with the matching TryParse,
            // so each Get must use the same width; for example, a long above int range read with
            // GetInt throws.
            AddRoot(key, value.ToString());
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするshort</param>
        public void Add(string key, short value)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするushort</param>
        public void Add(string key, ushort value)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするint</param>
        public void Add(string key, int value)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするuint</param>
        public void Add(string key, uint value)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするlong</param>
        public void Add(string key, long value)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするulong</param>
        public void Add(string key, ulong value)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするfloat</param>
        public void Add(string key, float value)
        {
            // Written with the current culture: 1.5 becomes "1,5" under a culture that uses a
            // comma decimal separator. ToFloat also parses with the current culture, so reading
            // needs a culture with the same separator.
            AddRoot(key, value.ToString());
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするdouble</param>
        public void Add(string key, double value)
        {
            // Same culture rule as float: text and parse both follow the current culture.
            AddRoot(key, value.ToString());
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするSystem.Drawing.Font</param>
        public void Add(string key, System.Drawing.Font value)
        {
            // Stored as "name,size,style" by ToString(Font); a null font throws
            // NullReferenceException there.
            AddRoot(key, ToString(value));
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするDateTime</param>
        public void Add(string key, System.DateTime value)
        {
            // Stored as the raw tick count, so DateTime.MinValue gives "0".
            AddRoot(key, ToString(value));
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするSystem.Drawing.Point</param>
        public void Add(string key, System.Drawing.Point value)
        {
            // Written as "x,y"; for example, a point (3, -4) gives "3,-4".
            AddRoot(key, ToString(value));
        }

        /// <summary>自分自身に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするSystem.Drawing.Size</param>
        public void Add(string key, System.Drawing.Size value)
        {
            // Written as "w,h"; the reader rejects negative parts.
            AddRoot(key, ToString(value));
        }

        /// <summary>自分自身に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするSystem.Drawing.Rectangle</param>
        public void Add(string key, System.Drawing.Rectangle value)
        {
            // Written as "x,y,w,h"; the reader accepts a negative position but not a negative
            // size.
            AddRoot(key, ToString(value));
        }

        /// <summary>自分自身に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするSystem.Windows.Forms.Padding</param>
        public void Add(string key, System.Windows.Forms.Padding value)
        {
            // Written as "top,left,bottom,right", the order ToPadding expects.
            AddRoot(key, ToString(value));
        }

        /// <summary>自分自身に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするSystem.Drawing.Color</param>
        public void Add(string key, System.Drawing.Color value)
        {
            // Written as the single ARGB integer from ToString(Color).
            AddRoot(key, ToString(value));
        }

        /// <summary>自分に小ノードを追加する</summary>
        /// <param name="key">keyになる文字列</param>
        /// <param name="value">小ノードにするobject</param>
        /// <exception cref="QuadatraSerializeException" />
        public void Add(string key, object value)
        {
            // Lookup uses the exact runtime type, so a delegate set for a base type does not serve
            // a subclass, and a null value throws NullReferenceException from GetType. The
            // compiler picks this overload only when no more specific Add matches the argument's
            // static type.
            if (QuadatraSerializeTable.HasDelegete(value.GetType()))
            {
                ToStringDelegete dele = QuadatraSerializeTable.ToStringDelegete(value.GetType());
                // The delegate's output is stored as plain text, which GetUnknownObject with the
                // same type hands back to the matching to-object delegate.
                AddRoot(key, dele(value));
            }
            else
            {
                throw new QuadatraSerializeException();
            }
        }

        /// <summary>指定したノードを指定した未知の型に変換して返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <param name="type">変換する型</param>
        /// <returns>指定されたキーのノードをtypeに変換したobject</returns>
        /// <exception cref="QuadatraSerializeException" />
        public object GetUnknownObject(string key, Type type)
        {
            // The delegate pair must be set with QuadatraSerializeTable.SetDelegete before both
            // writing and reading, keyed by the same type.
            if (QuadatraSerializeTable.HasDelegete(type))
            {
                string smt = GetString(key);
                return QuadatraSerializeTable.ToObjectDelegete(type)(smt);
            }
            else
            {
                throw new QuadatraSerializeException();
            }
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのIWelnovoSerializable</returns>
        /// <exception cref="QuadatraSerializeException" />
        public IWelnovoSerializable GetObject(string key)
        {

            // A member that holds text instead of a nested item is rejected here, and an unknown
            // key throws KeyNotFoundException from the index.
            if (_childNodeIndex[key].FirstChild is XmlElement)
            {

                // The child node is built from the member element, so the member must contain
                // exactly one item element.
                QuadatraSerializeNode node = new QuadatraSerializeNode(_doc, _childNodeIndex[key]);

                // A fresh instance is created from the item's define tag, not from the type the
                // caller expects, so the result may be any registered type and callers must cast
                // it.
                node.Instance = QuadatraSerializeTable.GetInstance(node.DefineString);
                // The instance reads itself and may replace node.Instance, as the list containers
                // do; whatever is left there is returned.
                node.Instance.DeSerialize(ref node);

                return node.Instance;
            }
            else
            {
                throw new QuadatraSerializeException();
            }
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのstring</returns>
        /// <exception cref="QuadatraSerializeException" />
        public string GetString(string key)
        {
            // An empty string is written as a member with no child node.
            if (_childNodeIndex[key].FirstChild == null)
            {
                return "";
            }
            // Only a text node counts as a value: a CDATA section or an element as first child
            // throws, and only the first child is read.
            if (_childNodeIndex[key].FirstChild is XmlText)
            {
                // The parser has already undone XML escaping, so characters such as < or & come
                // back as they were written.
                return _childNodeIndex[key].FirstChild.Value;
            }
            else
            {
                throw new QuadatraSerializeException();
            }
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのbool</returns>
        /// <exception cref="QuadatraSerializeException" />
        public bool GetBool(string key)
        {
            // A bad value throws QuadatraSerializeException and a missing key throws
            // KeyNotFoundException; the overload with a default avoids the latter.
            string value = GetString(key);

            return ToBool(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのbyte</returns>
        /// <exception cref="QuadatraSerializeException" />
        public byte GetByte(string key)
        {
            // Text outside 0 to 255, such as "256" or "-1", fails to parse and throws.
            string value = GetString(key);

            return ToByte(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのshort</returns>
        /// <exception cref="QuadatraSerializeException" />
        public short GetShort(string key)
        {
            // Accepts -32768 to 32767; anything else throws.
            string value = GetString(key);

            return ToShort(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのushort</returns>
        /// <exception cref="QuadatraSerializeException" />
        public ushort GetUShort(string key)
        {
            // Accepts 0 to 65535; a negative value throws.
            string value = GetString(key);

            return ToUShort(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのint</returns>
        /// <exception cref="QuadatraSerializeException" />
        public int GetInt(string key)
        {
            // For example, "2147483648" is one past the int range and throws.
            string value = GetString(key);

            return ToInt(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのuint</returns>
        /// <exception cref="QuadatraSerializeException" />
        public uint GetUInt(string key)
        {
            string value = GetString(key);

            // A negative value throws, even though it would fit in an int.
            return ToUInt(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのlong</returns>
        /// <exception cref="QuadatraSerializeException" />
        public long GetLong(string key)
        {
            string value = GetString(key);

            // Reads the full long range, which also holds DateTime ticks and enum values written
            // by Set(Enum).
            return ToLong(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのulong</returns>
        /// <exception cref="QuadatraSerializeException" />
        public ulong GetULong(string key)
        {
            string value = GetString(key);

            // Accepts 0 to 18446744073709551615; a minus sign throws.
            return ToULong(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのfloat</returns>
        /// <exception cref="QuadatraSerializeException" />
        public float GetFloat(string key)
        {
            string value = GetString(key);

            // Parsed with the current culture, as described for Add(float).
            return ToFloat(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのdouble</returns>
        /// <exception cref="QuadatraSerializeException" />
        public double GetDouble(string key)
        {
            string value = GetString(key);

            // Parsed with the current culture, as described for Add(double).
            return ToDouble(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのDateTime</returns>
        /// <exception cref="QuadatraSerializeException" />
        public DateTime GetDateTime(string key)
        {
            string value = GetString(key);

            // The tick count goes through ToLong first, so non-numeric text fails before the
            // DateTime range check.
            return ToDataTime(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのSystem.Drawing.Font</returns>
        /// <exception cref="QuadatraSerializeException" />
        public System.Drawing.Font GetFont(string key)
        {
            string value = GetString(key);

            // Rebuilds the font from name, size and style; the font unit is not restored.
            return ToFont(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのSystem.Drawing.Point</returns>
        /// <exception cref="QuadatraSerializeException" />
        public System.Drawing.Point GetPoint(string key)
        {
            string value = GetString(key);

            // Reads only the first two comma-separated fields.
            return ToPoint(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのSystem.Drawing.Size</returns>
        /// <exception cref="QuadatraSerializeException" />
        public System.Drawing.Size GetSize(string key)
        {
            string value = GetString(key);

            // A negative width or height is rejected, although Size itself allows them.
            return ToSize(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのSystem.Drawing.Rectangle</returns>
        /// <exception cref="QuadatraSerializeException" />
        public System.Drawing.Rectangle GetRectangle(string key)
        {
            string value = GetString(key);

            // Reads exactly the first four fields as x, y, width and height.
            return ToRectangle(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのSystem.Windows.Forms.Padding</returns>
        /// <exception cref="QuadatraSerializeException" />
        public System.Windows.Forms.Padding GetPadding(string key)
        {
            string value = GetString(key);

            // All four sides must be zero or more.
            return ToPadding(value);
        }

        /// <summary>指定したノードを返す処理</summary>
        /// <param name="key">指定するキー</param>
        /// <returns>指定されたキーのノードのSystem.Drawing.Color</returns>
        /// <exception cref="QuadatraSerializeException" />
        public System.Drawing.Color GetColor(string key)
        {
            string value = GetString(key);

            // Alpha is restored along with red, green and blue, so transparency survives the round
            // trip.
            return ToColor(value);
        }

        // 以下、値・キーの順で追加する形と、キーが無いとき既定値を返す形

        /// <summary>自分に小ノードを追加する</summary>
        public void Set(bool value, string key) { Add(key, value); }
        /// <summary>自分に小ノードを追加する</summary>
        public void Set(int value, string key) { Add(key, value); }
        /// <summary>自分に小ノードを追加する</summary>
        public void Set(double value, string key) { Add(key, value); }
        /// <summary>自分に小ノードを追加する</summary>
        public void Set(string value, string key) { Add(key, value); }
        /// <summary>自分に小ノードを追加する</summary>
        public void Set(System.Drawing.Color value, string key) { Add(key, value); }
        /// <summary>自分に小ノードを追加する</summary>
        public void Set(System.Drawing.Font value, string key) { Add(key, value); }
        /// <summary>自分に小ノードを追加する</summary>
        public void Set(System.Drawing.Rectangle value, string key) { Add(key, value); }
        /// <summary>自分に小ノードを追加する</summary>
        public void Set(System.Windows.Forms.Padding value, string key) { Add(key, value); }
        /// <summary>列挙型は数値で追加する(GetInt, GetKeysで読む)</summary>
        public void Set(Enum value, string key) { AddRoot(key, Convert.ToInt64(value).ToString()); }
        /// <summary>nullのときは何も書かない(読むときは既定値になる)</summary>
        public void Set(IWelnovoSerializable value, string key)
        {
            // A null value writes no member at all, whereas Add throws for null; a reader then
            // gets the default from GetObject(key, def).
            if (value != null)
            {
                Add(key, value);
            }
        }

        /// <summary>キーがあればその値、無ければ既定値</summary>
        public bool GetBool(string key, bool def) { return Contains(key) ? GetBool(key) : def; }
        /// <summary>キーがあればその値、無ければ既定値</summary>
        public int GetInt(string key, int def) { return Contains(key) ? GetInt(key) : def; }
        /// <summary>キーがあればその値、無ければ既定値</summary>
        public double GetDouble(string key, double def) { return Contains(key) ? GetDouble(key) : def; }
        /// <summary>キーがあればその値、無ければ既定値</summary>
        public string GetString(string key, string def) { return Contains(key) ? GetString(key) : def; }
        /// <summary>キーがあればその値、無ければ既定値</summary>
        public System.Drawing.Color GetColor(string key, System.Drawing.Color def) { return Contains(key) ? GetColor(key) : def; }
        /// <summary>キーがあればその値、無ければ既定値</summary>
        public System.Drawing.Font GetFont(string key, System.Drawing.Font def) { return Contains(key) ? GetFont(key) : def; }
        /// <summary>キーがあればその値、無ければ既定値</summary>
        public System.Drawing.Rectangle GetRectangle(string key, System.Drawing.Rectangle def) { return Contains(key) ? GetRectangle(key) : def; }
        /// <summary>キーがあればその値、無ければ既定値</summary>
        public System.Windows.Forms.Padding GetPadding(string key, System.Windows.Forms.Padding def) { return Contains(key) ? GetPadding(key) : def; }
        /// <summary>指定したノードをKeysとして返す</summary>
        public System.Windows.Forms.Keys GetKeys(string key) { return (System.Windows.Forms.Keys)GetInt(key); }
        /// <summary>キーがあればその値、無ければ既定値</summary>
        public System.Windows.Forms.Keys GetKeys(string key, System.Windows.Forms.Keys def) { return Contains(key) ? GetKeys(key) : def; }
        /// <summary>キーがあればその値、無ければ既定値</summary>
        public IWelnovoSerializable GetObject(string key, IWelnovoSerializable def) { return Contains(key) ? GetObject(key) : def; }

        // 以下コンバータクラス

        /// <summary>bool -> string</summary>
        /// <param name="value">変換するbool</param>
        /// <returns>変換後のstring</returns>
        private static string ToString(bool value)
        {
            // ToBool reads back only the exact strings "1" and "0".
            if (value)
            {
                return "1";
            }
            return "0";
        }

        /// <summary>DateTime -> string</summary>
        /// <param name="dt">変換するDateTime</param>
        /// <returns>変換後のstring</returns>
        private static string ToString(DateTime dt)
        {
            // DateTime.Ticks holds no DateTimeKind, so a UTC value reads back as Unspecified.
            return dt.Ticks.ToString();
        }

        /// <summary>System.Drawing.Font -> string</summary>
        /// <param name="ft">変換するSystem.Drawing.Font</param>
        /// <returns>変換後のstring</returns>
        private static string ToString(System.Drawing.Font ft)
        {
            string name = ft.Name;
            float size = ft.Size;
            // The cast keeps all FontStyle flag bits as one int.
            int style = (int)ft.Style;

            // A font name containing a comma would break the split in ToFont; size is written in
            // the font's own unit, which is not stored, with a '.' decimal point in every culture,
            // and style is the FontStyle flags, e.g. Bold|Italic gives 3.
            return name + "," + size.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + style.ToString();
        }

        /// <summary>System.Drawing.Point -> string</summary>
        /// <param name="pt">変換するSystem.Drawing.Point</param>
        /// <returns>変換後のstring</returns>
        private static string ToString(System.Drawing.Point pt)
        {
            int x = pt.X;
            int y = pt.Y;

            // Uses the current culture's integer format.
            return x.ToString() + "," + y.ToString();
        }

        /// <summary>System.Drawing.Size -> string</summary>
        /// <param name="sz">変換するSystem.Drawing.Size</param>
        /// <returns>変換後のstring</returns>
        private static string ToString(System.Drawing.Size sz)
        {
            int w = sz.Width;
            int h = sz.Height;

            return w.ToString() + "," + h.ToString();
        }

        /// <summary>System.Drawing.Rectangle -> string</summary>
        /// <param name="rect">変換するSystem.Drawing.Rectangle</param>
        /// <returns>変換後のstring</returns>
        private static string ToString(System.Drawing.Rectangle rect)
        {
            int x = rect.X;
            int y = rect.Y;
            int w = rect.Width;
            int h = rect.Height;

            // Field order x, y, width, height matches the indexes ToRectangle reads.
            return x.ToString() + "," + y.ToString() + "," + w.ToString() + "," + h.ToString();
        }

        /// <summary>System.Windows.Forms.Padding -> string</summary>
        /// <param name="pd">変換するSystem.Windows.Forms.Padding</param>
        /// <returns>変換後のstring</returns>
        private static string ToString(System.Windows.Forms.Padding pd)
        {
            int t = pd.Top;
            int l = pd.Left;
            int b = pd.Bottom;
            int r = pd.Right;

            // The order differs from Padding's constructor; for example, Padding(left 1, top 3,
            // right 2, bottom 4) gives "3,1,4,2".
            return t.ToString() + "," + l.ToString() + "," + b.ToString() + "," + r.ToString();
        }

        /// <summary>System.Drawing.Color -> string</summary>
        /// <param name="col">変換するSystem.Drawing.Color</param>
        /// <returns>変換後のstring</returns>
        private static string ToString(System.Drawing.Color col)
        {
            // ToArgb packs alpha, red, green and blue into one int; opaque red is 0xFFFF0000,
            // written as "-65536". A named color comes back without its name, so it no longer
            // compares equal to the known color.
            int rgb = col.ToArgb();

            return rgb.ToString();
        }

        /// <summary>string -> bool</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたbool</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static bool ToBool(string value)
        {
            // Exact, case-sensitive match, so "true", "True" and "" all throw.
            if (string.Equals(value, "1"))
            {
                return true;
            }
            if (string.Equals(value, "0"))
            {
                return false;
            }
            throw new QuadatraSerializeException();
        }

        /// <summary>string -> byte</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたbyte</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static byte ToByte(string value)
        {
            byte b = 0;

            // TryParse uses the current culture and integer style, so surrounding whitespace and a
            // leading sign are accepted.
            if (byte.TryParse(value, out b))
            {
                return b;
            }
            throw new QuadatraSerializeException();
        }

        /// <summary>string -> short</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたshort</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static short ToShort(string value)
        {
            short s = 0;

            if (short.TryParse(value, out s))
            {
                return s;
            }
            throw new QuadatraSerializeException();
        }

        /// <summary>string -> ushort</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたushort</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static ushort ToUShort(string value)
        {
            ushort us = 0;

            if (ushort.TryParse(value, out us))
            {
                return us;
            }
            throw new QuadatraSerializeException();
        }

        /// <summary>string -> int</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたint</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static int ToInt(string value)
        {
            int i = 0;

            if (int.TryParse(value, out i))
            {
                return i;
            }
            throw new QuadatraSerializeException();
        }

        /// <summary>string -> uint</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたuint</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static uint ToUInt(string value)
        {
            uint ui = 0;

            if (uint.TryParse(value, out ui))
            {
                return ui;
            }
            throw new QuadatraSerializeException();
        }

        /// <summary>string -> long</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたlong</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static long ToLong(string value)
        {
            long l = 0;

            if (long.TryParse(value, out l))
            {
                return l;
            }
            throw new QuadatraSerializeException();
        }

        /// <summary>string -> ulong</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたulong</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static ulong ToULong(string value)
        {
            ulong ul = 0;

            if (ulong.TryParse(value, out ul))
            {
                return ul;
            }
            throw new QuadatraSerializeException();
        }

        /// <summary>string -> float</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたfloat</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static float ToFloat(string value)
        {
            float f = 0f;

            // Default float parsing allows thousands separators and an exponent under the current
            // culture.
            if (float.TryParse(value, out f))
            {
                return f;
            }
            throw new QuadatraSerializeException();
        }

        /// <summary>string -> double</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたdouble</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static double ToDouble(string value)
        {
            double d = 0;

            if (double.TryParse(value, out d))
            {
                return d;
            }
            throw new QuadatraSerializeException();
        }

        /// <summary>string -> System.DateTime</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたDateTime</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static DateTime ToDataTime(string value)
        {
            // An out-of-range tick count makes the constructor throw ArgumentOutOfRangeException,
            // converted here to QuadatraSerializeException.
            long l = ToLong(value);
            // Out-of-range ticks fail here rather than in ToLong; negative ticks, for example,
            // parse as a long but fail in the constructor.
            try
            {
                return new DateTime(l);

            }
            catch (Exception)
            {
                throw new QuadatraSerializeException();
            }
        }

        /// <summary>string -> System.Drawing.Font</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたSystem.Drawing.Font</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static System.Drawing.Font ToFont(string value)
        {
            // Fewer than three fields throws IndexOutOfRangeException, not
            // QuadatraSerializeException; extra fields are ignored.
            string[] sary = value.Split(',');

            string name = sary[0];
            float size = 0f;
            // Size is parsed with the invariant culture, matching how ToString(Font) writes it;
            // for example, "name,9.75,1" gives size 9.75 and the Bold style.
            if (!float.TryParse(sary[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out size))
            {
                throw new QuadatraSerializeException();
            }
            // Any int is accepted as the style, including bits outside the FontStyle flags.
            System.Drawing.FontStyle style = (System.Drawing.FontStyle)Enum.ToObject(typeof(System.Drawing.FontStyle), ToInt(sary[2]));

            try
            {
                // The three-argument constructor takes the size in points; errors such as a size
                // of 0 come out as QuadatraSerializeException.
                return new System.Drawing.Font(name, size, style);
            }
            catch (Exception)
            {
                throw new QuadatraSerializeException();
            }
        }

        /// <summary>string -> System.Drawing.Point</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたSystem.Drawing.Point</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static System.Drawing.Point ToPoint(string value)
        {
            // Extra fields are ignored, and fewer than two fields throws IndexOutOfRangeException.
            string[] sary = value.Split(',');

            int x = ToInt(sary[0]);
            int y = ToInt(sary[1]);

            return new System.Drawing.Point(x, y);
        }

        /// <summary>string -> System.Drawing.Size</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたSystem.Drawing.Size</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static System.Drawing.Size ToSize(string value)
        {
            string[] sary = value.Split(',');

            int w = ToInt(sary[0]);
            int h = ToInt(sary[1]);

            // Zero is allowed; for example, "10,0" gives an empty size while "10,-1" throws.
            if (w >= 0 && h >= 0)
            {
                return new System.Drawing.Size(w, h);
            }
            throw new QuadatraSerializeException();
        }

        /// <summary>string -> System.Drawing.Rectangle</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたSystem.Drawing.Rectangle</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static System.Drawing.Rectangle ToRectangle(string value)
        {
            string[] sary = value.Split(',');

            int x = ToInt(sary[0]);
            int y = ToInt(sary[1]);
            int w = ToInt(sary[2]);
            int h = ToInt(sary[3]);

            // The position may be negative; only width and height must be zero or more.
            if (w >= 0 && h >= 0)
            {
                return new System.Drawing.Rectangle(x, y, w, h);
            }
            throw new QuadatraSerializeException();
        }

        /// <summary>string -> System.Windows.Forms.Padding</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたSystem.Windows.Forms.Padding</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static System.Windows.Forms.Padding ToPadding(string value)
        {
            string[] sary = value.Split(',');

            int t = ToInt(sary[0]);
            int l = ToInt(sary[1]);
            int b = ToInt(sary[2]);
            int r = ToInt(sary[3]);

            if (t >= 0 && l >= 0 && b >= 0 && r >= 0)
            {
                // Padding's constructor takes left, top, right and bottom, so the fields are
                // rearranged from their written order.
                return new System.Windows.Forms.Padding(l, t, r, b);
            }
            throw new QuadatraSerializeException();
        }

        /// <summary>string -> System.Drawing.Color</summary>
        /// <param name="value">変換するstring</param>
        /// <returns>変換されたSystem.Drawing.Color</returns>
        /// <exception cref="QuadatraSerializeException" />
        private static System.Drawing.Color ToColor(string value)
        {
            try
            {
                // The integer is the value written by ToString(Color), decoded back into its four
                // channels.
                return System.Drawing.Color.FromArgb(ToInt(value));

            }
            catch (Exception)
            {
                throw new QuadatraSerializeException();

            }
        }
    }
}
