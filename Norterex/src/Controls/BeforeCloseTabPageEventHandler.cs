/*
 * Event data for a cancelable before-close notification on a tab page, carrying one untyped Flag
 * object alongside Cancel. Both properties are writable so handlers can hand answers back through
 * the same instance; Flag is null unless the two-argument constructor or the setter supplies it.
 */
using System;

namespace Norterex.Controls {
    /// <summary>
    /// TabPageCloseイベントの処理メソッドを表します。
    /// </summary>
    /// <param name="sender">このイベントを発生させたコントロールです。</param>
    /// <param name="e">イベントデータを格納している BeforeCloseTabPageEventArgs</param>
    public delegate void BeforeCloseTabPageEventHandler(object sender, BeforeCloseTabPageEventArgs e);

    /// <summary>
    /// BeforeCloseTabPageイベントのイベントデータを提供します。
    /// </summary>
    public class BeforeCloseTabPageEventArgs : EventArgs {
        bool _cancel;
        /// <summary>
        /// Typed as object, so readers must cast it to whatever type the raiser and its handlers
        /// agree on.
        /// </summary>
        object _flag;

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
        public object Flag {
            get { return _flag; }
            set { _flag = value; }
        }

        /// <summary>
        /// <b>BeforeCloseTabPageEventArgs</b> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public BeforeCloseTabPageEventArgs() {
            // Flag keeps its default null here.
            _cancel = false;
        }

        /// <summary>
        /// <b>BeforeCloseTabPageEventArgs</b> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public BeforeCloseTabPageEventArgs( bool cancel ) {
            _cancel = cancel;
        }

        /// <summary>
        /// <b>BeforeCloseTabPageEventArgs</b> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public BeforeCloseTabPageEventArgs( bool cancel ,object flag ) {
            _cancel = cancel;
            _flag = flag;
        }

    }

}
