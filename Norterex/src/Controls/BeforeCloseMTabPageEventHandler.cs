/*
 * Carries the result of a before-close check for a tab page. Handlers can set Cancel, attach a
 * list of flag objects and name the TabPage that caused the cancel. Every property has a setter,
 * so one args instance carries answers between whoever raises the event and its handlers; when
 * that instance is handed to several handlers in turn, each sees and can overwrite the earlier
 * writes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Norterex.Controls {
    /// <summary>
    /// TabPageCloseイベントの処理メソッドを表します。
    /// </summary>
    /// <param name="sender">このイベントを発生させたコントロールです。</param>
    /// <param name="e">イベントデータを格納している BeforeCloseMTabPageEventArgs</param>
    public delegate void BeforeCloseMTabPageEventHandler(object sender, BeforeCloseMTabPageEventArgs e);

    /// <summary>
    /// BeforeCloseMTabPageイベントのイベントデータを提供します。
    /// </summary>
    public class BeforeCloseMTabPageEventArgs : EventArgs {
        bool _cancel;
        /// <summary>
        /// The reference is stored as given, with no copy, so later changes to the caller's list
        /// show through here; it is null unless the two-argument constructor or the setter supplies
        /// it.
        /// </summary>
        List<object> _flags;
        TabPage _cancelTabPage;

        /// <summary>
        /// 閉じるイベントをキャンセルするかどうかを表す値を取得または設定します。
        /// </summary>
        public bool Cancel {
            get { return _cancel; }
            set { _cancel = value; }
        }

        /// <summary>
        /// イベント発生時に、未保存修正ファイル閉じる用チェック用パラメータを返します。
        /// </summary>
        public List<object> Flags {
            get { return _flags; }
            set { _flags = value; }
        }

        /// <summary>
        /// Stays null unless a handler or caller sets it; no constructor fills it.
        /// </summary>
        public TabPage CancelTabPage {
            get { return _cancelTabPage; }
            set { _cancelTabPage = value; }
        }

        /// <summary>
        /// <b>BeforeCloseMTabPageEventArgs</b> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public BeforeCloseMTabPageEventArgs() {
            _cancel = false;
        }

        /// <summary>
        /// <b>BeforeCloseMTabPageEventArgs</b> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public BeforeCloseMTabPageEventArgs( bool cancel ) {
            _cancel = cancel;
        }

        /// <summary>
        /// <b>BeforeCloseMTabPageEventArgs</b> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public BeforeCloseMTabPageEventArgs( bool cancel, List<object> flag ) {
            _cancel = cancel;
            _flags = flag;
        }

    }

}
