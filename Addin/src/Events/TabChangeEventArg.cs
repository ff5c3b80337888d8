/*
 * Event data describing one change to the list of headings: what kind of change it was (add,
 * delete, rename or clear all), the panel name involved and an index. All three values are fixed
 * by the constructor and exposed only through read-only properties, so a handler cannot alter what
 * it receives.
 */
using System;

namespace Addin.Events
{
    public class TabChangeEventArg : EventArgs
    {
        #region データ型
        /// <summary>
        /// 見出しの変更タイプ
        /// </summary>
        public enum ModeType
        {
            /// <summary>追加</summary>
            Add,
            /// <summary>削除</summary>
            Delete,
            /// <summary>名前の変化</summary>
            ReName,
            /// <summary>全削除</summary>
            Clear
        };
        #endregion

        #region メンバ変数
        /// <summary>
        /// Which of the four change kinds this event reports.
        /// </summary>
        private ModeType _mode;
        private string _name;
        /// <summary>
        /// Passed through unchecked; no range is enforced, so any int, including a negative one, is
        /// stored.
        /// </summary>
        private int _index;
        #endregion

        #region プロパティ

        /// <summary>
        /// 見出しの変更モード
        /// </summary>
        public ModeType Mode
        {
            get { return _mode; }
        }

        /// <summary>
        /// パネル名称
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// インデックス
        /// </summary>
        public int Index
        {
            get { return _index; }
        }

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mode">変更モード</param>
        /// <param name="name">パネル名称</param>
        /// <param name="index">インデックス</param>
        public TabChangeEventArg(ModeType mode, string name, int index)
        {
            // No validation is done, so a null name or any index is kept exactly as given.
            _mode = mode;
            _name = name;
            _index = index;
        }
        #endregion
    }
}
