#region Using

using System.Windows.Forms;

#endregion

namespace Norterex.Controls {
    /// <summary>
    /// テキストボックスのフォーカスを失った際に、監視メソッドを呼び出す。
    /// </summary>
    public interface ICorrectTextChecker {

        /// <summary>
        /// 入力チェック前のオリジナルのテキストを取得 or 設定する
        /// </summary>
        string InitText { get; set; }

        /// <summary>
        /// コントロールに表示されているテキストを取得する。
        /// </summary>
        string CurrentText { get; }

        /// <summary>
        /// テキストチェック管理クラスのインスタンスを返します。
        /// </summary>
        CorrectTextCheker Checker { get; }

        /// <summary>
        /// ツールチップが表示されるコントロールを返します。
        /// </summary>
        Control ControlForToolTip { get; }

        /// <summary>
        /// チェック成功時の表示文字列を設定します。
        /// </summary>
        void SetInitText( string text );

        /// <summary>
        /// 表示文字列を出力する
        /// </summary>
        void SetInitText();

    }


}
