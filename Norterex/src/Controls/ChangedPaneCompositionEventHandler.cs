#region Using

using System;

#endregion

namespace Norterex.Controls {
    #region Delegates

    /// <summary>
    /// ChangedPaneCompositionイベントの処理メソッドを表します。
    /// </summary>
    /// <param name="sender">このイベントを発生させたコントロールです。</param>
    /// <param name="e">イベントデータを格納している ChangedPaneCompositionEventArgs</param>
    public delegate void ChangedPaneCompositionEventHandler(object sender, ChangedPaneCompositionEventArgs e);

    #endregion

    #region EventArgs

    /// <summary>
    /// ChangedPaneCompositionイベントのイベントデータを提供します。
    /// </summary>
    public class ChangedPaneCompositionEventArgs : EventArgs {

        /// <summary>
        /// Null when the parameterless constructor is used. Handlers must allow for a missing
        /// document.
        /// </summary>
        SDockDocument _document;

        /// <summary>
        /// イベントでハンドルした SDockDocument オブジェクトを返す
        /// </summary>
        public SDockDocument Document {
            get { return _document; }
        }

        /// <summary>
        /// <b>ChangedPaneCompositionEventArgs</b> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public ChangedPaneCompositionEventArgs() {
            _document = null;
        }

        /// <summary>
        /// <b>ChangedPaneCompositionEventArgs</b> クラスの新しいインスタンスを
        /// 初期化します。
        /// </summary>
        public ChangedPaneCompositionEventArgs( SDockDocument document ) {
            _document = document;
        }

    }
    #endregion

}
