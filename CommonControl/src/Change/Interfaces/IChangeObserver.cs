/*
 * Callbacks an observer receives when content changes, is saved, or has its change cancelled.
 */
using System;

namespace CommonControl.Change.Interfaces
{
    /// <summary>
    /// 変更・保存・変更取消の通知を受け取る側
    /// </summary>
    public interface IChangeObserver
    {
        void change();
        void preservation();
        void resetChenged();
    }
}
