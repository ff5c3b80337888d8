using System;
using System.Collections.Generic;
using Addin.Events;
namespace Addin.Interfaces
{
    /// <summary>
    /// アイテムクリックイベントデリゲート
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArg e);

    /// <summary>
    /// アイテムメニューを構築するクラスのベース
    /// </summary>
    public interface IItem
    {
        /// <summary>
        /// アイテムメニューのタイトル
        /// </summary>
        string ItemName { get; }

        /// <summary>
        /// アイテムのメニューを返す
        /// </summary>
        List<String> ItemList { get; }

        /// <summary>
        /// アイテムが選択された時に呼び出されるイベント
        /// </summary>
        event ItemClickEventHandler ItemClick;

    }
}
