#region Using

using System;

#endregion

namespace Norterex.Controls {
    #region Delegates
    /// <summary>
    /// TabPageCloseイベントの処理メソッドを表します。
    /// </summary>
    /// <param name="sender">このイベントを発生させたコントロールです。</param>
    /// <param name="e">イベントデータを格納している AfterCloseTabPageEventArgs</param>
    public delegate void AfterCloseTabPageEventHandler(object sender, AfterCloseTabPageEventArgs e);
    #endregion

    #region EventArgs
    /// <summary>
    /// AfterCloseTabPageイベントのイベントデータを提供します。
    /// </summary>
    public class AfterCloseTabPageEventArgs : EventArgs {
        /// <summary>
        /// Stays null when the parameterless constructor is used. The value cannot be changed after
        /// construction.
        /// </summary>
        object _value;

        /// <summary>
        /// ハンドルした処理を返します。
        /// </summary>
        public object Value {
            get { return _value; }
        }

        /// <summary>
        /// <b>AfterCloseTabPageEventArgs</b> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public AfterCloseTabPageEventArgs() {
            // A null Value means no handled object was supplied.
            _value = null;
        }

        /// <summary>
        /// <b>AfterCloseTabPageEventArgs</b> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public AfterCloseTabPageEventArgs(object value) {
            _value = value;
        }

    }
    #endregion
}
