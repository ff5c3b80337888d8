namespace Norterex.Controls {
    /// <summary>
    /// Undo,Redo 状態監視、Undo, Redo 実行機能を定義している。
    /// </summary>
    public interface IUndoAndRedo {

        /// <summary>
        /// Undo:Redoの有効状態変更を通知するイベント
        /// </summary>
        event ChangeUndoRedoStateEventHandler ChangeUndoRedoState;

        #region パブリック メソッド (Undo , Redo)

        /// <summary>
        /// Undo 操作を実行する
        /// </summary>
        void DoUndo();


        /// <summary>
        /// Redo 操作を実行する。
        /// </summary>
        void DoRedo();

        /// <summary>
        /// Undo機能が有効状態か判別する。
        /// </summary>
        bool UndoEnabled();

        /// <summary>
        /// UndoしたドキュメントでRedo機能が有効状態か判別する。
        /// </summary>
        bool RedoEnabled();

        #endregion

    }

}
