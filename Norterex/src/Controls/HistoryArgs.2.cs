using System;

namespace Norterex.Controls {
    #region HistoryArgs クラス
    /// <summary>
    /// All properties are set once in the constructor. Their protected setters allow only derived
    /// classes to change them.
    /// </summary>
    public class HistoryArgs : EventArgs {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="listID"><see cref="Norterex.SDockDocument.CreateHistory()"/>
        /// メソッドで保存した時の番号。チェック番号</param>
        /// <param name="document">呼び出し元の <see cref="Norterex.SDockDocument"/>
        /// クラスのインスタンス。</param>
        /// <param name="listNo"><see cref="Norterex.SDockDocument.CreateHistory()"/>
        /// メソッドで保存した時のリスト番号</param>
        public HistoryArgs( int listID, SDockDocument document, int listNo ) {
            // The arguments are stored unchecked. A null document is kept as given.
            ListID = listID;
            Document = document;
            ListNo = listNo;
        }

        /// <summary>
        /// 親ドキュメントを返す
        /// </summary>
        public SDockDocument Document {
            get;
            protected set;
        }


        /// <summary>
        /// <see cref="Norterex.SDockDocument.CreateHistory()"/>
        /// メソッドで保存した時の番号。チェック番号
        /// </summary>
        public int ListID {
            get;
            protected set;
        }

        /// <summary>
        /// <see cref="Norterex.SDockDocument.CreateHistory()"/>
        /// メソッドで保存した時の番号。内部リストの要素の添え字番号
        /// </summary>
        public int ListNo {
            get;
            protected set;
        }



    }
    #endregion

    #region HistoryMethod 委譲

    /// <summary>
    /// 作成した履歴がUndo,Redo時に呼び出される メソッドのプロトタイプ定義。
    /// </summary>
    public delegate void HistoryMethod( HistoryArgs history );

    #endregion

}
