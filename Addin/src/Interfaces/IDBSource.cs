using System.Data;

namespace Addin.Interfaces
{
    /// <summary>
    /// DBsourceのベース
    /// </summary>
    public interface IDBSource
    {
        /// <summary>
        /// データソース
        /// </summary>
        System.Data.DataTable DataSource { get;}

        /// <summary>
        /// テーブル名
        /// </summary>
        string TableName { get;}

    }
}
