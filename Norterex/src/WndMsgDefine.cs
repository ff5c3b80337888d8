/*
 * Named integer constants for Windows message codes and a system-command code, grouped in one
 * class that has no instance members.
 */
namespace Norterex
{
    /// <summary>
    /// Holds only constants, so its members are read through the class name and no instance is
    /// needed.
    /// </summary>
    public sealed class WndMsgDefine
    {
        /// <summary>ペイントメッセージ</summary>
        public const int WM_PAINT = 0x000f;
        /// <summary>背景描画メッセージ</summary>
        public const int WM_ERASEBKGND = 0x0014;

        /// <summary>システムメニューのコマンドメッセージ</summary>
        public const int WM_SYSCOMMAND = 0x112;
        /// <summary>ウィンドウをクローズするときに使います</summary>
        public const int SC_CLOSE = 0xF060;
        /// <summary>水平スクロールバー</summary>
        public const int WM_SCROLL = 0x114;
        /// <summary>再描画の設定は、何かがコントロールの外観を変更させる</summary>
        public const int WM_SETREDRAW = 0xb;

        /// <summary>開始変換IME</summary>
        public const int WmStartComposition = 0x10D;
        /// <summary>変換終了IME</summary>
        public const int WmEndComposition = 0x10E;
    }
}
