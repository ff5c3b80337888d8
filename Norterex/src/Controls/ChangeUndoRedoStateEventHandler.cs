/*
 * Immutable event data reporting whether undo and redo are currently available, of the type used
 * by the ChangeUndoRedoState event that IUndoAndRedo declares. The values are fixed at
 * construction; the parameterless constructor reports both as unavailable.
 */
#region Using

using System;
using System.Windows.Forms;

#endregion
namespace Norterex.Controls {
    #region Delegates

    /// <summary>
    /// ChangeUndoRedoStateイベントの処理メソッドを表します。
    /// </summary>
    /// <param name="sender">このイベントを発生させたコントロールです。</param>
    /// <param name="e">イベントデータを格納している ChangeUndoRedoStateEventArgs</param>
    public delegate void ChangeUndoRedoStateEventHandler( object sender, ChangeUndoRedoStateEventArgs e );

    #endregion

    #region EventArgs

    /// <summary>
    /// ChangeUndoRedoStateイベントのイベントデータを提供します。
    /// </summary>
    public class ChangeUndoRedoStateEventArgs : EventArgs {
        /// <summary>
        /// With no setters, handlers cannot alter the reported state; reporting a new state needs a
        /// new instance.
        /// </summary>
        bool _undo;
        bool _redo;

        /// <summary>
        /// Undoの有効状態を返す
        /// </summary>
        public bool Undo {
            get { return _undo; }
        }

        /// <summary>
        /// Redoの有効状態を返す
        /// </summary>
        public bool Redo {
            get { return _redo; }
        }

        /// <summary>
        /// <b>ChangeUndoRedoStateEventArgs</b> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public ChangeUndoRedoStateEventArgs() {
            _undo = false;
            _redo = false;
        }

        /// <summary>
        /// <b>ChangeUndoRedoStateEventArgs</b> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public ChangeUndoRedoStateEventArgs( bool undo, bool redo ) {
            // Each flag is independent, e.g. (true, false) means undo is possible and redo is not.
            _undo = undo;
            _redo = redo;
        }

    }

    #endregion
}
