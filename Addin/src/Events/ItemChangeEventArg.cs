/*
 * Event data for a change of connected database: its name and its IDBSource. Both are set by the
 * constructor and can be replaced afterwards through the setters.
 */
using System;
using Addin.Interfaces;

namespace Addin.Events
{
    /// <summary>
    /// 接続DB変更イベントで渡すデータオブジェクト
    /// </summary>
    public class ItemChangeEventArg : EventArgs
    {
        /// <summary>
        /// DB名
        /// </summary>
        private String _dbName;
        public String DBName
        {
            get
            {
                return this._dbName;
            }
            set
            {
                this._dbName = value;
            }
        }

        /// <summary>
        /// 接続DBのソース
        /// </summary>
        private IDBSource _dbSource;
        public IDBSource DBSource
        {
            get
            {
                return this._dbSource;
            }
            set
            {
                this._dbSource = value;
            }
        }

        public ItemChangeEventArg(String dbName,IDBSource dbSource)
        {
            this._dbName = dbName;
            this._dbSource = dbSource;
        }
    }
}
