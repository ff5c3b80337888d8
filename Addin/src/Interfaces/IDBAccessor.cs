using System.Collections.Generic;
using System.Collections.Specialized;

namespace Addin.Interfaces
{
    /// <summary>
    /// Accessor that reads an IDBSource and exposes its rows as ordered column-to-value maps, keyed
    /// by column name.
    /// </summary>
    public interface IDBAccessor
    {
        /// <summary>
        /// テーブルの列を参照
        /// </summary>
        List<SortedDictionary<string, string>> Rows { get; }

        /// <summary>
        /// テーブル名
        /// </summary>
        string TableName { get; }

        /// <summary>
        /// キーリスト
        /// </summary>
        StringCollection Keys { get;}

        /// <summary>
        /// IDBSourceを処理してDBAccessorを初期化
        /// </summary>
        /// <param name="Idb">処理待ちのIDBSource</param>
        void initialize(IDBSource Idb);
    }
}
