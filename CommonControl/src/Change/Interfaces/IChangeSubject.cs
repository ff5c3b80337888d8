/*
 * Lets observers register separately for change notices and for save notices, using the same
 * observer type for both.
 */
using System;

namespace CommonControl.Change.Interfaces
{
    /// <summary>
    /// 変更・保存の通知を送る側
    /// </summary>
    public interface IChangeSubject
    {
        void addChangeObserver(IChangeObserver observer);
        void addPreservationObserver(IChangeObserver observer);
    }
}
