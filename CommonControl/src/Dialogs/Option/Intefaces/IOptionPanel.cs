/*
 * Defines what BaseOptionDialog needs from a panel: the texts for the tree and the header, loading
 * and saving of settings, a back reference to the dialog, and the two change events. An
 * implementing type is picked up by the dialog only if it also derives from Control and has a
 * public parameterless constructor.
 */
using CommonControl.Dialogs.Option.Events;

namespace CommonControl.Dialogs.Option.Intefaces
{
    /// <summary>パネルの項目の値が変更された時のイベントです。</summary>
    public delegate void ItemValueChangeEventHandler(object sender, ItemValueChangeEventArg e);

    /// <summary>パネルの選択項目が変更された時のイベントです。description は項目の説明です。</summary>
    public delegate void SelectedItemChangeEventHandler(object sender, string description);

    /// <summary>
    /// オプションダイアログに表示されるパネルです。
    /// </summary>
    public interface IOptionPanel
    {
        /// <summary>パネルの上に表示する説明です。</summary>
        string ContentsLabel { get; }
        /// <summary>ツリーに表示する名前です。「1.名前」の数字は並び順、「;」は階層です。</summary>
        string PanelName { get; }
        /// <summary>パネルを識別する名前です。</summary>
        string PanelFullName { get; }
        /// <summary>パネルを表示しているダイアログです。</summary>
        object ParentDialog { get; set; }

        void saveConfig();
        /// <summary>
        /// The dialog calls this once per panel, just before the panel is first displayed.
        /// </summary>
        void loadConfig();

        event SelectedItemChangeEventHandler SelectedItemChange;
        event ItemValueChangeEventHandler ItemValueChange;
    }
}
