/*
 * Provides the three collection types that the table registers on start-up. When written, each
 * collection adds one member per element: the list index as "0", "1" and so on, or the dictionary
 * key. Each element goes in as a nested item carrying its own define tag, except in
 * StringQuadatraList, which writes plain text. When read, the element containers build a new
 * container and return it through node.Instance, while StringQuadatraList fills the instance the
 * serializer created.
 */
using System;
using System.Collections.Generic;


namespace Norterex.Serialization
{
    /// <summary>
    /// Listクラスを派生させたIQuadatraSerializableを実装させたクラス
    /// </summary>
    /// <typeparam name="T">IQuadatraSerializableを実装させたクラス</typeparam>
    public class QuadatraList<T> : List<IWelnovoSerializable>, IQuadatraSerializable where T : IWelnovoSerializable
    {
        #region IQuadatraSerializable メンバ

        public void DeSerialize(ref QuadatraSerializeNode node)
        {
            // Element types come from each member's own define tag, so the result is a
            // QuadatraList<IWelnovoSerializable> whatever T the called instance has. It reaches
            // the caller by replacing node.Instance.
            QuadatraList<IWelnovoSerializable> ret = new QuadatraList<IWelnovoSerializable>();
            for (int i = 0; i < node.Count; i++)
            {
                // Keys "0" to Count-1 are read in order, so a gap in the numbering throws
                // KeyNotFoundException from the node's index.
                ret.Add(node.GetObject(i.ToString()));
            }
            node.Instance = ret;
        }

        public void Serialize(ref QuadatraSerializeNode node)
        {
            if (this != null)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    node.Add(i.ToString(), this[i]);
                }
            }
        }

        public string DefineName
        {
            get { return "vclist"; }
        }

        #endregion
    }

    /// <summary>
    /// Dictionaryクラスを既定の辞書に派生させたIQuadatraSerializableを実装させたクラス
    /// </summary>
    /// <typeparam name="TKey">TKeyのみ文字列にする、通常は文字列が使われるようになっている</typeparam>
    /// <typeparam name="TValue">IQuadatraSerializableを実装させたクラス</typeparam>
    public class QuadatraDictionary<TKey, TValue> : Dictionary<string, IWelnovoSerializable>, IQuadatraSerializable where TValue : IWelnovoSerializable
    {

        #region IQuadatraSerializable メンバ

        public void DeSerialize(ref QuadatraSerializeNode node)
        {
            QuadatraDictionary<string, IWelnovoSerializable> ret = new QuadatraDictionary<string, IWelnovoSerializable>();
            
            for (int i = 0; i < node.Count; i++)
            {
                string key = node.GetMemberNameByIndex(i);
                // Keys come in the node's key-list order, and each value is rebuilt through the
                // tag stored under that key.
                ret.Add(key, node.GetObject(key));
            }
            node.Instance = ret;
        }

        public void Serialize(ref QuadatraSerializeNode node)
        {
            if (this != null)
            {
                foreach (String key in this.Keys)
                {
                    node.Add(key.ToString(), this[key]);
                }
            }
        }

        public string DefineName
        {
            get { return "vctable"; }
        }

        #endregion
    }

    /// <summary>
    /// 文字列のリスト。キー "0", "1", ... に順に書き、その順に読む
    /// </summary>
    [QuadatraSerialize("vcstrlist")]
    public class StringQuadatraList : List<string>, IWelnovoSerializable
    {
        public void DeSerialize(ref QuadatraSerializeNode node)
        {
            for (int i = 0; i < node.Count; i++)
            {
                // Fills this instance and leaves node.Instance unchanged; for example, members "0"
                // = "a" and "1" = "b" give the list ["a", "b"].
                Add(node.GetString(i.ToString()));
            }
        }

        public void Serialize(ref QuadatraSerializeNode node)
        {
            for (int i = 0; i < Count; i++)
            {
                // Each string becomes a text member, so an element holding markup characters is
                // escaped by the XML writer, not by this code.
                node.Set(this[i], i.ToString());
            }
        }
    }
}
