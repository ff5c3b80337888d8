/*
 * Value type for a tab heading, made of a page name and an update mark, that raises Change after
 * either part is set. Because it is a struct, raising the event passes a boxed copy of the value
 * as the sender, and each assignment of the struct copies the current subscriber list along with
 * the text fields.
 */
using System;

namespace Addin.Controls
{
    public struct TabName
    {
        /// <summary>
        /// TabNameが変更された時のイベントデリゲート型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ChangeEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 見出し変更時に発生するイベント
        /// </summary>
        public event ChangeEventHandler Change;

        /// <summary>
        /// Remains null until PageName is set, and null joins as empty text in ToString.
        /// </summary>
        string _pageName;
        string _updateMark;

        /// <summary>
        /// ページ名プロパティ
        /// </summary>
        public string PageName
        {
            get { return _pageName; }
            set
            {
                _pageName = value;
                // Raised after every assignment, even when the new value equals the old one.
                if (Change != null)
                    Change(this,new EventArgs());
            }
        }

        /// <summary>
        /// 更新マークプロパティ
        /// </summary>
        public string UpdateMark
        {
            get { return _updateMark; }
            set 
            { 
                // A space is put in front so the mark reads apart from the page name: setting "*"
                // stores " *", and with page name "Doc" ToString gives "Doc *"; setting an empty
                // string still leaves a trailing space.
                _updateMark = " " + value;
                if (Change != null)
                    Change(this,new EventArgs());
            }
        }


        /// <summary>
        /// 見出しの文字列を返すオーバーライド
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // With no mark ever set, the null field adds nothing and only the page name is
            // returned.
            return _pageName + _updateMark;
        }
    }
}
