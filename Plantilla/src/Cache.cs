/*
 * Holds process-wide shared state in static fields: the application Profile, a sorted map from
 * name to IDBSource, and a list of IFunction objects. Every reader of Cache sees the same
 * instances, and each setter swaps the whole object for all readers at once.
 */
using System.Collections.Generic;
using Plantilla.Items;
using Addin.Interfaces;

using Property.Sirialize;

namespace Plantilla
{
    /// <summary>
    /// キャッシュデータです。
    /// </summary>
    class Cache
    {
        /// <summary>
        /// アプリケーションプロファイルです。
        /// </summary>
        static Profile _profile=new Profile();
        /// <summary>
        /// アプリケーションプロファイルです。
        /// </summary>
        public static Profile Profile
        {
            get { return Cache._profile; }
            set { Cache._profile = value; }
        }

        /// <summary>
        /// 外部データアイテムです。
        /// </summary>
        static SortedDictionary<string, IDBSource> _item = new SortedDictionary<string , IDBSource>();
        /// <summary>
        /// 外部データアイテムです。
        /// </summary>
        public static SortedDictionary<string, IDBSource> Item
        {
            // Enumeration runs in sorted key order under the default string comparer, and adding a
            // key that is already present throws ArgumentException.
            get { return Cache._item; }
            set { Cache._item = value; }
        }

        /// <summary>
        /// 関数リストです。
        /// </summary>
        private static List<IFunction> _function = new List<IFunction>();
        /// <summary>
        /// 関数リストです。
        /// </summary>
        public static List<IFunction> Function
        {
            get { return _function; }
            set { _function = value; }
        }
    }
}
