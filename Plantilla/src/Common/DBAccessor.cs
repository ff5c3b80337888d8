/*
 * Copies a data source's DataTable into plain string dictionaries so callers can read rows, key
 * names, the table name and column captions without ADO.NET types. initialize must run first;
 * until then every property returns null. Each cell is stored under a positional name, column0,
 * column1 and so on, while DispCol keeps the real captions in the same order.
 */
using System.Collections.Generic;
using Addin.Interfaces;
using System.Collections.Specialized;
using System.Data;

namespace Plantilla.Common
{
    /// <summary>
    /// データベースへのアクセッサです。
    /// </summary>
    public class DBAccessor : IDBAccessor
    {
        /// <summary>
        /// 表示されているカラムリストです。
        /// </summary>
        private List<string> _dispCol;
        /// <summary>
        /// 表示されているカラムリストです。
        /// </summary>
        public List<string> DispCol
        {
            get { return _dispCol; }
        }

        /// <summary>
        /// 行リストです。
        /// </summary>
        private List<SortedDictionary<string, string>> _rows;
        /// <summary>
        /// 行リストです。
        /// </summary>
        public List<SortedDictionary<string, string>> Rows
        {
            get { return _rows; }
        }

        /// <summary>
        /// テーブル名です。
        /// </summary>
        private string _tableName;
        /// <summary>
        /// テーブル名です。
        /// </summary>
        public string TableName
        {
            get { return _tableName; }
        }
        /// <summary>
        /// キーです。
        /// </summary>
        private StringCollection _keys;
        /// <summary>
        /// キーです。
        /// </summary>
        public StringCollection Keys
        {
            get { return _keys; }
        }

        public void initialize(IDBSource Idb)
        {
            // データソースです。
            DataTable data = Idb.DataSource;

            // Rows is replaced on each call, so rows from an earlier call are dropped.
            this._rows = new List<SortedDictionary<string, string>>();

            // データソースを１行ずつとジャンプする。
            foreach (DataRow rows in data.Rows)
            {
                SortedDictionary<string, string> row
                    = new SortedDictionary<string, string>();
                int i = 0;
                // 行から列を１列ずつ取る。
                foreach (DataColumn col in data.Columns)
                {
                    // A string cell is taken as is, null becomes an empty string, and anything
                    // else, including DBNull, goes through ToString.
                    string field = rows[col.Caption] as string;
                    if (field == null)
                    {
                        if (rows[col.Caption] == null)
                        {
                            field = "";
                        }
                        else
                        {
                            field = rows[col.Caption].ToString();
                        }
                    }
                    // 列名としてはcolumn数字で上書きしている。
                    row.Add("column" + i++, field);
                }

                // 行をリストに追加する。
                this._rows.Add(row);

                // キーがなければ、取得する。
                if (_keys == null)
                {
                    // Keys come from the first row only and are never reset, so a later call keeps
                    // the names from the first call that had rows, and a table with no rows leaves
                    // Keys null. Because the dictionary sorts its keys as strings, twelve columns
                    // list as column0, column1, column10, column11, column2 and onward.
                    this._keys = new StringCollection();
                    foreach (string key in row.Keys)
                    {
                        this._keys.Add(key);
                    }
                }
            }
            // テーブル名を取得する。
            this._tableName = Idb.TableName;

            this._dispCol = new List<string>();
            // 表示されているカラム情報を取得する。
            foreach (DataColumn col in data.Columns)
            {
                // Captions keep the table's column order, so DispCol[i] names the cell stored
                // under column i.
                this._dispCol.Add(col.Caption);
            }
        }
    }
}
