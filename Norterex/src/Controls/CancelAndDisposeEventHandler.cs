/*
 * Event data holding two independent answers, Cancel and DisposeFlag, plus the TabPage that a
 * handler can record as the reason for cancelling. Both booleans start false with the
 * parameterless constructor and are set directly by the two-argument form; neither constructor
 * touches CancelTabPage, which stays null until it is assigned.
 */
using System;
using System.Windows.Forms;

namespace Norterex.Controls
{
    /// <summary>
    /// TabPageCloseイベントの処理メソッドを表します。
    /// </summary>
    /// <param name="sender">このイベントを発生させたコントロールです。</param>
    /// <param name="e">イベントデータを格納している CancelAndDisposeEventArgs</param>
    public delegate void CancelAndDisposeEventHandler(object sender, CancelAndDisposeEventArgs e);

    /// <summary>
    /// CancelAndDisposeイベントのイベントデータを提供します。
    /// </summary>
    public class CancelAndDisposeEventArgs : EventArgs
    {
        bool _cancel;
        /// <summary>
        /// Independent of _cancel: any of the four true/false combinations can be stored, so
        /// readers test each flag on its own.
        /// </summary>
        bool _dispose;
        TabPage _cancelTabPage;

        /// <summary>
        /// 閉じるイベントをキャンセルするかどうかを表す値を取得または設定します。
        /// </summary>
        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        /// <summary>
        /// イベント発生時に、未保存修正ファイル閉じる用チェック用パラメータを返します。
        /// </summary>
        public bool DisposeFlag
        {
            get { return _dispose; }
            set { _dispose = value; }
        }

        /// <summary>
        /// Null by default; only a setter call fills it.
        /// </summary>
        public TabPage CancelTabPage
        {
            get { return _cancelTabPage; }
            set { _cancelTabPage = value; }
        }

        /// <summary>
        /// <b>CancelAndDisposeEventArgs</b> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public CancelAndDisposeEventArgs()
        {
            _cancel = false;
            _dispose = false;
        }

        /// <summary>
        /// <b>CancelAndDisposeEventArgs</b> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public CancelAndDisposeEventArgs( bool cancel , bool dispose )
        {
            _cancel = cancel;
            _dispose = dispose;
        }

    }


}
