using System;

namespace CommonControl.Dialogs.Option.Events
{
    /// <summary>
    /// パネルの項目の値が変更された時のイベント引数です。
    /// </summary>
    public class ItemValueChangeEventArg : EventArgs
    {
    }
}
