using System.Collections.Generic;
using Addin.Events;
using System.Windows.Forms;

namespace Addin.Interfaces
{
    /// <summary>
    /// コンソール出力イベントデリゲート
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ConsoleWriteEventHandler(object sender, ConsoleWriteEventArg e);

    /// <summary>
    /// アイテム変更イベントデリゲート
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ItemChangeEventHandler(object sender, ItemChangeEventArg e);

    /// <summary>
    /// IHostインタフェース
    /// </summary>
    public interface IHost
    {
        /// <summary>
        /// コンソール出力イベント
        /// </summary>
        event ConsoleWriteEventHandler ConsoleWrite;

        /// <summary>
        /// アイテム変更イベント
        /// </summary>
        event ItemChangeEventHandler ItemChange;

        /// <summary>
        /// nameはリストボックスでの名前、templateは関数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="template"></param>
        /// <returns></returns>
        bool templateAnalyzer(string name, string template);

        /// <summary>
        /// ファンクションをリストに追加する
        /// </summary>
        /// <param name="function">追加するフォーマットクラス</param>
        void addFunction(IFunction function);

        /// <summary>
        /// アイテムを追加する
        /// </summary>
        /// <param name="name">追加するアイテム</param>
        /// <param name="Idb">アイテムデータソース</param>
        void addItem(string name, IDBSource Idb);

        /// <summary>
        /// アドインでツールストリップ追加
        /// </summary>
        /// <param name="ts"></param>
        void addToolStrip(ToolStrip ts);

        /// <summary>
        /// IItemViewsのリストを返す
        /// </summary>
        List<IItem> IItemViews { get; }

        /// <summary>
        /// フォームに対するコントロールの追加
        /// </summary>
        /// <param name="col"></param>
        void addControl(Control col);
    }
}
